using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 机构管理员查询
    /// </summary>
    public partial class ReqCustomerAdminModel
    {
        /// <summary>
        /// 管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 订单类型 1=邮寄单 2=自取单
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
