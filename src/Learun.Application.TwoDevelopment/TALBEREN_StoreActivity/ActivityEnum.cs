namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动枚举
    /// </summary>
    public static class ActivityEnum
    {
        /// <summary>
        /// 中奖层级
        /// </summary>
        public enum 中奖层级
        {
            谢谢参与 = 0,
            一等奖 = 1,
            二等奖 = 2,
            三等奖 = 3
        }

        /// <summary>
        /// 活动是否上线
        /// </summary>
        public enum 任务是否上线
        {
            下线 = 0,
            上线 = 1
        }

        /// <summary>
        /// 奖品分类
        /// </summary>
        public enum 奖品分类
        {
            实物 = 1,
            虚拟 = 2,
            谢谢参与 = 3
        }

        /// <summary>
        /// 奖品类别
        /// </summary>
        public enum 奖品类别
        {
            空奖品 = 0,
            商品 = 1,
            优惠券 = 11,
            优惠券组 = 12
        }

        /// <summary>
        /// 任务类型
        /// </summary>
        public enum 任务类型
        {
            门店设置 = 0,
            系统设置 = 1
        }
    }

    /// <summary>
    /// 服务枚举
    /// </summary>
    public static class ServiceEnum
    {
        /// <summary>
        /// 应用（StoreCommon.GetCurrAppId 的取值）
        /// </summary>
        public enum App
        {
            现享 = 1,
            推推 = 2,
            /// <summary>
            /// 管理系统（PC）
            /// </summary>
            管理系统 = 51
        }
    }
}
