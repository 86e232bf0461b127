using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderList
    {
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// OrderEntry
        /// </summary>
        public List<PlusOrderEntry> OrderEntry { get; set; }
        /// <summary>
        /// ClerkConsumerModel
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }
    }
}
