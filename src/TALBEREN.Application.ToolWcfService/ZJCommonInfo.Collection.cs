using Learun.Util;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 工具接口缓存键前缀
        /// </summary>
        public static string ToolCachedPrefix = Config.GetValue("RedisPrev") + "ToolWcfService_";

        /// <summary>
        /// 数据缓存时长（分钟）
        /// </summary>
        public static int DataExpireTime = Config.GetValue("DataExpireTime").ToInt();
    }
}
