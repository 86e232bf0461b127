// Stand-in for Learun.Util.Operat (Learun framework): OperationSource, the log category of an operation's source.
namespace Learun.Util.Operat
{
    /// <summary>
    /// 操作来源（日志类别）
    /// </summary>
    public static class OperationSource
    {
        /// <summary>
        /// 后台
        /// </summary>
        public const int Backstage = 1;

        /// <summary>
        /// APP 端
        /// </summary>
        public const int APPSide = 2;
    }
}
