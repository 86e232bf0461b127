namespace TALBEREN.Application.ToolWcfService.Common
{
    public static partial class TjCommon
    {
        /// <summary>
        /// 缓存键前缀
        /// </summary>
        public const string ZJPrefix = "ZJ_";

        /// <summary>
        /// 调用平台（客户端 AppId）对应的 ERP 设备号：31 微信小程序 6，41 门店收银 8，其余（门店大屏、PAD）34
        /// </summary>
        public static int GetDevice(string plat)
        {
            switch (plat)
            {
                case "31":
                    return 6;
                case "41":
                    return 8;
                default:
                    return 34;
            }
        }
    }
}
