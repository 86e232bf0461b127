using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 支付单号
        /// </summary>
        public string PaymentNo { get; set; }

        /// <summary>
        /// 确认时间
        /// </summary>
        public DateTime? ConfirmDate { get; set; }

        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime? CompleteDate { get; set; }

        /// <summary>
        /// 取消时间
        /// </summary>
        public DateTime? EnabledDate { get; set; }

        /// <summary>
        /// 删除时间
        /// </summary>
        public DateTime? DeleteDate { get; set; }
    }
}
