using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinDetailEntity
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkinDetail")]
    public partial class CommonAPPSkinDetailEntity
    {
        /// <summary>
        /// APPSkinId
        /// </summary>
        [Key]
        public string APPSkinId { get; set; }
        /// <summary>
        /// ScenesId
        /// </summary>
        public string ScenesId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// SkinValue
        /// </summary>
        public string SkinValue { get; set; }
        /// <summary>
        /// ValueA
        /// </summary>
        public string ValueA { get; set; }
        /// <summary>
        /// ValueB
        /// </summary>
        public string ValueB { get; set; }
        /// <summary>
        /// ValueC
        /// </summary>
        public string ValueC { get; set; }
        /// <summary>
        /// ValueD
        /// </summary>
        public string ValueD { get; set; }
        /// <summary>
        /// APPSkinDetailId
        /// </summary>
        public string APPSkinDetailId { get; set; }
    }
}
