using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderEntryTocEntity
    {
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string GoodsImg { get; set; }

        /// <summary>
        /// 商品信息（JSON）
        /// </summary>
        public string GoodsJson { get; set; }

        /// <summary>
        /// 库存信息（JSON）
        /// </summary>
        public string StockJson { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// 附加工费名称
        /// </summary>
        public string AddFeeName { get; set; }

        /// <summary>
        /// 工费合计
        /// </summary>
        public decimal? WorkFee { get; set; }

        /// <summary>
        /// 其他费用
        /// </summary>
        public decimal? OtherFeePrice { get; set; }

        /// <summary>
        /// 优惠后价格
        /// </summary>
        public decimal? DiscountedPrice { get; set; }
    }
}
