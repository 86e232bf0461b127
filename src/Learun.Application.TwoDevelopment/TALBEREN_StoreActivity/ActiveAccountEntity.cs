using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// ActiveAccountEntity
    /// </summary>
    [Table("TJ_WisdomStore_ActiveAccount")]
    public partial class ActiveAccountEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// VisitId
        /// </summary>
        public string VisitId { get; set; }
        /// <summary>
        /// NickName
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// GoldScore
        /// </summary>
        public int? GoldScore { get; set; }
        /// <summary>
        /// Integral
        /// </summary>
        public int? Integral { get; set; }
    }
}
