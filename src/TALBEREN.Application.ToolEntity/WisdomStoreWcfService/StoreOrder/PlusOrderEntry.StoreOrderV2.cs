using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class PlusOrderEntry
    {
        /// <summary>
        /// CostPrice
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// AddFee
        /// </summary>
        public double AddFee { get; set; }
        /// <summary>
        /// DiscountedPrice
        /// </summary>
        public double DiscountedPrice { get; set; }
        /// <summary>
        /// GoodsImg
        /// </summary>
        public string GoodsImg { get; set; }
        /// <summary>
        /// WorkFee
        /// </summary>
        public double WorkFee { get; set; }
        /// <summary>
        /// Fee
        /// </summary>
        public double Fee { get; set; }
        /// <summary>
        /// GoodsPrice
        /// </summary>
        public double GoodsPrice { get; set; }
        /// <summary>
        /// ProcessFeeName
        /// </summary>
        public string ProcessFeeName { get; set; }
        /// <summary>
        /// ProfitPrice
        /// </summary>
        public double ProfitPrice { get; set; }
        /// <summary>
        /// ShowFeeMark
        /// </summary>
        public int ShowFeeMark { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// SpecialMark
        /// </summary>
        public int SpecialMark { get; set; }
        /// <summary>
        /// PriceMechanismMark
        /// </summary>
        public int PriceMechanismMark { get; set; }
        /// <summary>
        /// FeeStr
        /// </summary>
        public string FeeStr { get; set; }
        /// <summary>
        /// AddFeeStr
        /// </summary>
        public string AddFeeStr { get; set; }
        /// <summary>
        /// AccessoryFeePrice
        /// </summary>
        public double AccessoryFeePrice { get; set; }
        /// <summary>
        /// GoodsStr
        /// </summary>
        public string GoodsStr { get; set; }
        /// <summary>
        /// NoStockMark
        /// </summary>
        public int NoStockMark { get; set; }
        /// <summary>
        /// PriceMechanismType
        /// </summary>
        public int PriceMechanismType { get; set; }
        /// <summary>
        /// SizeStr
        /// </summary>
        public string SizeStr { get; set; }
    }
}
