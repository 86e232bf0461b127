using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// EditAddPriceModel
    /// </summary>
    public class EditAddPriceModel
    {
        /// <summary>
        /// AddPriceBatchList
        /// </summary>
        public List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity> AddPriceBatchList { get; set; }
        /// <summary>
        /// AddPriceEntity
        /// </summary>
        public Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceEntity AddPriceEntity { get; set; }
        /// <summary>
        /// DelAddPriceBatchList
        /// </summary>
        public List<Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientAddPriceBatchEntity> DelAddPriceBatchList { get; set; }
        /// <summary>
        /// ShopSearchEntity
        /// </summary>
        public Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.ClientShopSearchEntity ShopSearchEntity { get; set; }
    }
}
