using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCustomerShippingAddress
    /// </summary>
    public partial class ResCustomerShippingAddress
    {
        /// <summary>
        /// AcceptCity
        /// </summary>
        public string AcceptCity { get; set; }
        /// <summary>
        /// AcceptCounty
        /// </summary>
        public string AcceptCounty { get; set; }
        /// <summary>
        /// AcceptStreet
        /// </summary>
        public string AcceptStreet { get; set; }
        /// <summary>
        /// AcceptAddress
        /// </summary>
        public string AcceptAddress { get; set; }
        /// <summary>
        /// AcceptMobile
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// AcceptName
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// DefaultMark
        /// </summary>
        public int? DefaultMark { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// AcceptProvince
        /// </summary>
        public string AcceptProvince { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string Tags { get; set; }
    }
}
