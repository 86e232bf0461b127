namespace TALBEREN.Application.ToolEntity
{
    public partial class StoreBaseEntity
    {
        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
