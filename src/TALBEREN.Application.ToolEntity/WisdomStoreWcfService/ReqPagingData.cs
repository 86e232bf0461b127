using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 分页查询请求
    /// </summary>
    public class ReqPagingData
    {
        /// <summary>
        /// 查询条件
        /// </summary>
        public AccountSearch AccountSearch { get; set; }

        /// <summary>
        /// 分页参数
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
