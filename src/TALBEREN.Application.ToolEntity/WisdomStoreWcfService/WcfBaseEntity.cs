
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 接口基础参数
    /// </summary>
    public partial class WcfBaseEntity
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 设备
        /// </summary>
        public int? Device { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public int? Time { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string VerId { get; set; }
        /// <summary>
        /// 登录标识
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; }
    }
}
