using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqRaffleActivityModel
    /// </summary>
    public partial class ReqRaffleActivityModel
    {
        /// <summary>
        /// VisitId
        /// </summary>
        public string VisitId { get; set; }
        /// <summary>
        /// ActivityId
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// SystemMark
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// PrizeIds
        /// </summary>
        public string PrizeIds { get; set; }
        /// <summary>
        /// Pagination
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
