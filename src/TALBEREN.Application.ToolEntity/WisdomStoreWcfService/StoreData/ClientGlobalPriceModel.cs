using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ClientGlobalPriceModel
    /// </summary>
    public class ClientGlobalPriceModel
    {
        /// <summary>
        /// AddPriceCategory
        /// </summary>
        public int AddPriceCategory { get; set; }
        /// <summary>
        /// GoldName
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// GoldPriceCategory
        /// </summary>
        public int GoldPriceCategory { get; set; }
        /// <summary>
        /// GoldPriceUnitA
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// PriceAddName
        /// </summary>
        public string PriceAddName { get; set; }
    }
}
