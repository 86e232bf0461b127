using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResPlusOrderList
    /// </summary>
    public partial class ResPlusOrderList
    {
        /// <summary>
        /// BuyAgainMark
        /// </summary>
        public int BuyAgainMark { get; set; }
        /// <summary>
        /// ConversionOrderTime
        /// </summary>
        public string ConversionOrderTime { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int EnabledMark { get; set; }
        /// <summary>
        /// ExpressState
        /// </summary>
        public int ExpressState { get; set; }
        /// <summary>
        /// OrderCloseEndTime
        /// </summary>
        public string OrderCloseEndTime { get; set; }
        /// <summary>
        /// OrderCloseMark
        /// </summary>
        public int OrderCloseMark { get; set; }
        /// <summary>
        /// OrderCloseStartTime
        /// </summary>
        public string OrderCloseStartTime { get; set; }
        /// <summary>
        /// OrderCloseTime
        /// </summary>
        public double OrderCloseTime { get; set; }
        /// <summary>
        /// OrderState
        /// </summary>
        public int OrderState { get; set; }
        /// <summary>
        /// OrderStateKey
        /// </summary>
        public string OrderStateKey { get; set; }
        /// <summary>
        /// OrderStateName
        /// </summary>
        public string OrderStateName { get; set; }
        /// <summary>
        /// PayMentOrderTime
        /// </summary>
        public string PayMentOrderTime { get; set; }
        /// <summary>
        /// PaymentNo
        /// </summary>
        public string PaymentNo { get; set; }
        /// <summary>
        /// PaymentState
        /// </summary>
        public int PaymentState { get; set; }
    }
}
