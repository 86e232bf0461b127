// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data WCF service reference): ResWinCategoryData, its category data contract.
namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 品类数据项
    /// </summary>
    public partial class ResWinCategoryData
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }
    }
}
