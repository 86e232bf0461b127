// Stand-in for Learun.Util.Operat.Select.Model (Learun framework): the selection constants (yes/no, pricing modes, stock display modes).
namespace Learun.Util.Operat.Select.Model
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public static class sysConst
    {
        /// <summary>
        /// 是否
        /// </summary>
        public enum yesNoMark
        {
            /// <summary>
            /// 否
            /// </summary>
            No = 0,
            /// <summary>
            /// 是
            /// </summary>
            Yes = 1
        }
    }

    /// <summary>
    /// 是否
    /// </summary>
    public enum yesNoMark
    {
        /// <summary>
        /// 否
        /// </summary>
        No = 0,
        /// <summary>
        /// 是
        /// </summary>
        Yes = 1
    }

    /// <summary>
    /// 计价方式
    /// </summary>
    public enum PriceAddMode
    {
        /// <summary>
        /// 重量定价
        /// </summary>
        重量定价 = 1,
        /// <summary>
        /// 统一工费
        /// </summary>
        统一工费 = 2,
        /// <summary>
        /// 吉祥经典艺术池
        /// </summary>
        吉祥经典艺术池 = 3,
        /// <summary>
        /// 吉祥经典艺术池不显示工费
        /// </summary>
        吉祥经典艺术池不显示工费 = 4
    }

    /// <summary>
    /// 库存展示模式
    /// </summary>
    public enum StockShowModel
    {
        /// <summary>
        /// 款式浏览
        /// </summary>
        款式浏览 = 0,
        /// <summary>
        /// 库存浏览
        /// </summary>
        库存浏览 = 1
    }
}
