/*
 * Exposes AppId under the name plat.
 */
namespace TALBEREN.Application.ToolEntity
{
    public partial class RequestHead
    {
        /// <summary>
        /// 调用平台（即客户端 AppId）
        /// </summary>
        public string plat
        {
            // This is a read-only alias, so it always reflects the current AppId.
            get { return AppId; }
        }
    }
}
