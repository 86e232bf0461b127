// Stand-in for Learun.Util.Operat (Learun framework): OperationSource, where a logged operation comes from.
namespace Learun.Util.Operat
{
    /// <summary>
    /// 操作来源
    /// </summary>
    public static class OperationSource
    {
        /// <summary>
        /// 后台
        /// </summary>
        public const int AdminSide = 1;

        /// <summary>
        /// APP端
        /// </summary>
        public const int APPSide = 2;
    }
}
