using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerClerkEntity
    /// </summary>
    public partial class CustomerClerkEntity
    {
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// RealName
        /// </summary>
        public string RealName { get; set; }
    }
}
