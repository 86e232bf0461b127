using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqConversionOrder
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 支付标识
        /// </summary>
        public int? PayMark { get; set; }

        /// <summary>
        /// 确认标识
        /// </summary>
        public int? ConfirmMark { get; set; }

        /// <summary>
        /// 发货标识
        /// </summary>
        public int? ExpressMark { get; set; }

        /// <summary>
        /// 完成标识
        /// </summary>
        public int? CompleteMark { get; set; }

        /// <summary>
        /// 取消标识
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 删除标识
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
