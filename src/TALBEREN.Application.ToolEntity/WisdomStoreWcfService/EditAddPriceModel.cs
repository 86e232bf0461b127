using System;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// EditAddPriceModel
    /// </summary>
    public partial class EditAddPriceModel
    {
        /// <summary>
        /// AddPriceEntity
        /// </summary>
        public ClientAddPriceEntity AddPriceEntity { get; set; }
        /// <summary>
        /// AddPriceBatchList
        /// </summary>
        public List<ClientAddPriceBatchEntity> AddPriceBatchList { get; set; }
        /// <summary>
        /// ShopSearchEntity
        /// </summary>
        public ClientShopSearchEntity ShopSearchEntity { get; set; }
        /// <summary>
        /// DelAddPriceBatchList
        /// </summary>
        public List<ClientAddPriceBatchEntity> DelAddPriceBatchList { get; set; }
    }
}
