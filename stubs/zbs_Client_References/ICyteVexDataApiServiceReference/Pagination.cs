// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's WCF service reference): Pagination, its paging data contract.
using System.Runtime.Serialization;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 分页参数
    /// </summary>
    [DataContract(Name = "Pagination", Namespace = "http://schemas.datacontract.org/2004/07/TALBEREN.Application.ToolEntity.Common")]
    public class Pagination
    {
        /// <summary>
        /// 当前页
        /// </summary>
        [DataMember]
        public int Page { get; set; }
        /// <summary>
        /// 每页行数
        /// </summary>
        [DataMember]
        public int Rows { get; set; }
        /// <summary>
        /// 排序列
        /// </summary>
        [DataMember]
        public string Sidx { get; set; }
        /// <summary>
        /// 排序类型
        /// </summary>
        [DataMember]
        public string Sord { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        [DataMember]
        public int Records { get; set; }

        /// <summary>
        /// 与框架的分页参数互换（同一份分页数据）
        /// </summary>
        public static implicit operator Learun.Util.Pagination(Pagination p)
        {
            return p == null ? null : new Learun.Util.Pagination { page = p.Page, rows = p.Rows, sidx = p.Sidx, sord = p.Sord, records = p.Records };
        }
    }
}
