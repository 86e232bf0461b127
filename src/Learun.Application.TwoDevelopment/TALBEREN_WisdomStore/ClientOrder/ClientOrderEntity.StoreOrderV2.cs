using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// ConfirmDate
        /// </summary>
        public DateTime? ConfirmDate { get; set; }
        /// <summary>
        /// CompleteDate
        /// </summary>
        public DateTime? CompleteDate { get; set; }
        /// <summary>
        /// EnabledDate
        /// </summary>
        public DateTime? EnabledDate { get; set; }
        /// <summary>
        /// DeleteDate
        /// </summary>
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// PaymentNo
        /// </summary>
        public string PaymentNo { get; set; }
    }
}
