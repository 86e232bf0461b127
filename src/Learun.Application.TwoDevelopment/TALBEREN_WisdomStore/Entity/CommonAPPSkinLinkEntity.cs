using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinLinkEntity
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkinLink")]
    public partial class CommonAPPSkinLinkEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// APPSkinId
        /// </summary>
        [Key]
        public string APPSkinId { get; set; }
        /// <summary>
        /// StoreCustomerId
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// DeleteMark
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// APPSkinLinkId
        /// </summary>
        public string APPSkinLinkId { get; set; }
    }
}
