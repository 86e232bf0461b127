using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ClientAddPriceModel
    /// </summary>
    public partial class ClientAddPriceModel
    {
        /// <summary>
        /// AddPriceBatchList11
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList11 { get; set; }
        /// <summary>
        /// AddPriceBatchList12
        /// </summary>
        public List<AddPriceBatchModel> AddPriceBatchList12 { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// ShopSearchSetting
        /// </summary>
        public ShopSearchSetting ShopSearchSetting { get; set; }
        /// <summary>
        /// CustomMark
        /// </summary>
        public int? CustomMark { get; set; }
        /// <summary>
        /// WorkFeeCategory
        /// </summary>
        public int? WorkFeeCategory { get; set; }
    }
}
