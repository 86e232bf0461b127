// Stand-in for Learun.Util.Operat (Learun framework): LogType, the category of an operation log.
namespace Learun.Util.Operat
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// 登录
        /// </summary>
        Login = 1,

        /// <summary>
        /// 访问
        /// </summary>
        Visit = 2,

        /// <summary>
        /// 操作（新增、修改等）
        /// </summary>
        Add = 3,

        /// <summary>
        /// 异常
        /// </summary>
        Exception = 4
    }
}
