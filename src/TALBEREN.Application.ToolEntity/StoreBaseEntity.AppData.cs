namespace TALBEREN.Application.ToolEntity
{
    public partial class StoreBaseEntity
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
