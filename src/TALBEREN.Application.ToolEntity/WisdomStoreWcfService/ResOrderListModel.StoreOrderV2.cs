using System;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResOrderListModel
    {
        /// <summary>
        /// OrderCloseTime
        /// </summary>
        public double OrderCloseTime { get; set; }
        /// <summary>
        /// OrderCloseMark
        /// </summary>
        public int OrderCloseMark { get; set; }
        /// <summary>
        /// OrderCloseStartTime
        /// </summary>
        public string OrderCloseStartTime { get; set; }
        /// <summary>
        /// OrderCloseEndTime
        /// </summary>
        public string OrderCloseEndTime { get; set; }
        /// <summary>
        /// ConversionOrderTime
        /// </summary>
        public string ConversionOrderTime { get; set; }
        /// <summary>
        /// PayMentOrderTime
        /// </summary>
        public string PayMentOrderTime { get; set; }
        /// <summary>
        /// ExpressState
        /// </summary>
        public int ExpressState { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int EnabledMark { get; set; }
        /// <summary>
        /// ClerkConsumerModel
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }
        /// <summary>
        /// OrderEntry
        /// </summary>
        public List<ResOrderEntryModel> OrderEntry { get; set; }
        /// <summary>
        /// Certificate
        /// </summary>
        public CertificateEntity Certificate { get; set; }
    }
}
