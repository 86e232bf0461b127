
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问虚拟账号
    /// </summary>
    public partial class ResVirtualLoginModel
    {
        /// <summary>
        /// 管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public string UnixTime { get; set; }
        /// <summary>
        /// 登录缓存键
        /// </summary>
        public string LoginKey { get; set; }
    }
}
