using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResConsumerShippingAddress
    /// </summary>
    public partial class ResConsumerShippingAddress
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
        public string ConsumerShippingAddressId { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string[] Tags { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
    }
}
