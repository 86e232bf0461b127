using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单列表查询
    /// </summary>
    public partial class ReqPlusOrderList
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 转单时间方式
        /// </summary>
        public int? ConversionOrderTime { get; set; }
        /// <summary>
        /// 搜索条件
        /// </summary>
        public OrderSearchModel OrderSearch { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
