using Learun.Cache.Base;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 缓存参数（是否写入缓存）
    /// </summary>
    public static class SPValueParam
    {
        /// <summary>
        /// 取得的数据是否写入缓存：有缓存、且不是按给定的值（value）或强制刷新（refresh）取得的数据时写入
        /// </summary>
        /// <param name="value">调用方给定的值（给定时不缓存）</param>
        /// <param name="cache">缓存</param>
        /// <param name="refresh">强制刷新</param>
        public static bool SPValueCommon(object value, IStackCache cache, bool refresh)
        {
            return cache != null && value == null && !refresh;
        }
    }
}
