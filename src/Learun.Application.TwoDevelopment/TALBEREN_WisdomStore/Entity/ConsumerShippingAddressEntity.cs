using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ConsumerShippingAddressEntity
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerShippingAddress")]
    public partial class ConsumerShippingAddressEntity
    {
        /// <summary>
        /// AcceptAddress
        /// </summary>
        public string AcceptAddress { get; set; }
        /// <summary>
        /// AcceptCity
        /// </summary>
        public string AcceptCity { get; set; }
        /// <summary>
        /// AcceptCounty
        /// </summary>
        public string AcceptCounty { get; set; }
        /// <summary>
        /// AcceptMobile
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// AcceptName
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// AcceptProvince
        /// </summary>
        public string AcceptProvince { get; set; }
        /// <summary>
        /// AcceptStreet
        /// </summary>
        public string AcceptStreet { get; set; }
        /// <summary>
        /// DefaultMark
        /// </summary>
        public int? DefaultMark { get; set; }
        /// <summary>
        /// AddressCategory
        /// </summary>
        public int? AddressCategory { get; set; }
        /// <summary>
        /// ConsumerShippingAddressId
        /// </summary>
        [Key]
        public string ConsumerShippingAddressId { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string Tags { get; set; }
    }
}
