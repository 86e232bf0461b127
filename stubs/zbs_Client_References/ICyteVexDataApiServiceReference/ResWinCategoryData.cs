// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's WCF service reference): ResWinCategoryData, its category data contract.
using System.Runtime.Serialization;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 产品类别
    /// </summary>
    [DataContract]
    public partial class ResWinCategoryData
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// 类别名称
        /// </summary>
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        [DataMember]
        public string ImageUrl { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        [DataMember]
        public int Sort { get; set; }
        /// <summary>
        /// 搜索键
        /// </summary>
        [DataMember]
        public string SearchCategoryKey { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        [DataMember]
        public int SortCode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public int Nums { get; set; }
    }
}
