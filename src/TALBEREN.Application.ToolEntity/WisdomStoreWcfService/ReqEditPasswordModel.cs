
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 修改密码
    /// </summary>
    public partial class ReqEditPasswordModel
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 原密码
        /// </summary>
        public string OriginalPassword { get; set; }
        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword { get; set; }
        /// <summary>
        /// 1=重置密码
        /// </summary>
        public int? OperationType { get; set; }
    }
}
