using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderEntryTocEntity
    {
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// DiscountedPrice
        /// </summary>
        public decimal? DiscountedPrice { get; set; }
        /// <summary>
        /// GoodsImg
        /// </summary>
        public string GoodsImg { get; set; }
        /// <summary>
        /// Parameters
        /// </summary>
        public string Parameters { get; set; }
        /// <summary>
        /// StockJson
        /// </summary>
        public string StockJson { get; set; }
        /// <summary>
        /// GoodsJson
        /// </summary>
        public string GoodsJson { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// WorkFee
        /// </summary>
        public decimal? WorkFee { get; set; }
        /// <summary>
        /// AddFeeName
        /// </summary>
        public string AddFeeName { get; set; }
        /// <summary>
        /// OtherFeePrice
        /// </summary>
        public decimal? OtherFeePrice { get; set; }
    }
}
