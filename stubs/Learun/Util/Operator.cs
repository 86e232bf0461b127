// Stand-in for Learun.Util (Learun framework): Operator, the logged operations by their short names.
using Learun.Util.Operat;

namespace Learun.Util
{
    /// <summary>
    /// 操作类型简称
    /// </summary>
    public static class Operator
    {
        /// <summary>
        /// 保存
        /// </summary>
        public const OperationType Save = OperationType.Modify;
    }
}
