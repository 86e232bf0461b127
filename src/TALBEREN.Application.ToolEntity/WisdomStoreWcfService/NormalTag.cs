/*
 * A display tag that pairs the tag text with its font color.
 */
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 标签
    /// </summary>
    public class NormalTag
    {
        public string TagName { get; set; }

        public string FontColor { get; set; }
    }
}
