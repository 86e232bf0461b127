namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 现货展示模式
    /// </summary>
    public enum StockShowModelEnume
    {
        /// <summary>
        /// StockShowModelByStyle
        /// </summary>
        StockShowModelByStyle = 1,
        /// <summary>
        /// StockShowModelById
        /// </summary>
        StockShowModelById = 2
    }
}
