using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinLinkEntity
    /// </summary>
    [Table("STORE_CommonAPPSkinLink")]
    public class CommonAPPSkinLinkEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAPPSkinLinkId { get; set; }
            /// <summary>
        /// APPSkinId
        /// </summary>
        public string APPSkinId { get; set; }
        /// <summary>
        /// StoreCustomerId
        /// </summary>
        public string StoreCustomerId { get; set; }
}
}
