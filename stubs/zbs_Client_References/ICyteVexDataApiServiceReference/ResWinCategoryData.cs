// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's WCF service reference): ResWinCategoryData, its category data contract.
using System.Runtime.Serialization;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 品类
    /// </summary>
    [DataContract(Name = "ResWinCategoryData", Namespace = "http://schemas.datacontract.org/2004/07/TALBEREN.Application.ToolEntity")]
    public class ResWinCategoryData
    {
        /// <summary>品类主键</summary>
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>品类名称</summary>
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>图片地址</summary>
        [DataMember]
        public string ImageUrl { get; set; }
        /// <summary>排序</summary>
        [DataMember]
        public int Sort { get; set; }
        /// <summary>产品数</summary>
        [DataMember]
        public int Nums { get; set; }
    }
}
