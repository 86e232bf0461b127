using Learun.Util;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家数据接口（客户服务所用部分；第一次提交的 ZJDataInfo 各部分编入后删去本文件）
    /// </summary>
    public partial class ZJDataInfo
    {
        /// <summary> 参数缓存  长期缓存（分钟）</summary>
        public static int LongDataExpireTime = Config.GetValue("LongDataExpireTime").ToIntOrNull() ?? 5;
    }
}
