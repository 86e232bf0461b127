// Stand-in for Learun.Util (Learun framework): Enabled, the enabled/disabled mark.
namespace Learun.Util
{
    /// <summary>
    /// 有效标记
    /// </summary>
    public enum Enabled
    {
        /// <summary>
        /// 无效
        /// </summary>
        No = 0,
        /// <summary>
        /// 有效
        /// </summary>
        Mark = 1
    }
}
