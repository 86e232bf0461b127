namespace Learun.Application.TwoDevelopment.TALBEREN_Collection
{
    /// <summary>
    /// 采集数据按字典汇总
    /// </summary>
    public class CollectionDataModel
    {
        /// <summary>
        /// 字典ID
        /// </summary>
        public int? DicId { get; set; }
        /// <summary>
        /// 字典名称
        /// </summary>
        public string DicName { get; set; }
        /// <summary>
        /// 记录数
        /// </summary>
        public int RowCnt { get; set; }
    }
}
