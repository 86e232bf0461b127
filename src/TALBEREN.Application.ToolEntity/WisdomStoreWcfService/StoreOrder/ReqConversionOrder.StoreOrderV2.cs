using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ReqConversionOrder
    {
        /// <summary>
        /// ConfirmMark
        /// </summary>
        public int? ConfirmMark { get; set; }
        /// <summary>
        /// CompleteMark
        /// </summary>
        public int? CompleteMark { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// DeleteMark
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// PayMark
        /// </summary>
        public int? PayMark { get; set; }
        /// <summary>
        /// ExpressMark
        /// </summary>
        public int? ExpressMark { get; set; }
    }
}
