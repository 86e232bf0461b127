namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 是否
    /// </summary>
    public enum EnumYesOrNo
    {
        No = 0,
        Yes = 1
    }
}
