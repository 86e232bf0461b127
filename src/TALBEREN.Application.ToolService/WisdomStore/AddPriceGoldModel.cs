namespace TALBEREN.Application.ToolService.WisdomStore
{
    /// <summary>
    /// 旧成色到新成色（及金料）的对应
    /// </summary>
    public class AddPriceGoldModel
    {
        /// <summary>
        /// 旧成色ID
        /// </summary>
        public string OldPriceAddId { get; set; }

        /// <summary>
        /// 新成色ID
        /// </summary>
        public string PriceAddId { get; set; }

        /// <summary>
        /// 新成色名称
        /// </summary>
        public string PriceAddName { get; set; }

        /// <summary>
        /// 是否区分金料（1是）
        /// </summary>
        public int GoldTypeIdMark { get; set; }

        /// <summary>
        /// 金料ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 金料名称
        /// </summary>
        public string GoldTypePriceAddName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
    }
}
