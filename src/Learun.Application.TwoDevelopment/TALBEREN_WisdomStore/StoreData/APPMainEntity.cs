using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APPMainEntity
    /// </summary>
    [Table("STORE_APPMain")]
    public class APPMainEntity
    {
            /// <summary>
        /// APPMainId
        /// </summary>
        [Key]
        public string APPMainId { get; set; }
        /// <summary>
        /// AppId
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// AppSecret
        /// </summary>
        public string AppSecret { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
}
}
