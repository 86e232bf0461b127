/*
 * A two-value flag: 0 for invalid, 1 for valid.
 */
namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 有效标志
    /// </summary>
    public enum EnumEnabPaoPao
    {
        无效 = 0,
        有效 = 1
    }
}
