namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 操作来源（日志分类）
    /// </summary>
    public static class OperationSource
    {
        /// <summary>
        /// 后台
        /// </summary>
        public const int WebSide = 1;

        /// <summary>
        /// APP端
        /// </summary>
        public const int APPSide = 2;
    }
}
