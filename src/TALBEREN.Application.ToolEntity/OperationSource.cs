namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 操作来源
    /// </summary>
    public static partial class OperationSource
    {
        /// <summary>
        /// APPSide
        /// </summary>
        public const int APPSide = 1;
    }
}
