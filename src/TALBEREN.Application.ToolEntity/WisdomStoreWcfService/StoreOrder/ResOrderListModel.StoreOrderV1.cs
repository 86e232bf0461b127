using System;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResOrderListModel
    {
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 发货状态
        /// </summary>
        public int? ExpressState { get; set; }

        /// <summary>
        /// 证书
        /// </summary>
        public CertificateEntity Certificate { get; set; }

        /// <summary>
        /// 导购会员信息
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }

        /// <summary>
        /// 订单明细
        /// </summary>
        public List<ResOrderEntryModel> OrderEntry { get; set; }

        /// <summary>
        /// 转单提示
        /// </summary>
        public string ConversionOrderTime { get; set; }

        /// <summary>
        /// 付款提示
        /// </summary>
        public string PayMentOrderTime { get; set; }

        /// <summary>
        /// 关单标识
        /// </summary>
        public int OrderCloseMark { get; set; }

        /// <summary>
        /// 关单倒计时（秒）
        /// </summary>
        public double OrderCloseTime { get; set; }

        /// <summary>
        /// 关单开始时间
        /// </summary>
        public string OrderCloseStartTime { get; set; }

        /// <summary>
        /// 关单结束时间
        /// </summary>
        public string OrderCloseEndTime { get; set; }
    }
}
