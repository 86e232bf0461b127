using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APPMainEntity
    /// </summary>
    public partial class APPMainEntity
    {
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
    }
}
