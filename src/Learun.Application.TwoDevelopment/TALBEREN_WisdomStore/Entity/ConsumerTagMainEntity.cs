using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ConsumerTagMainEntity
    /// </summary>
    public partial class ConsumerTagMainEntity
    {
        /// <summary>
        /// ConsumerMainId
        /// </summary>
        public string ConsumerMainId { get; set; }
    }
}
