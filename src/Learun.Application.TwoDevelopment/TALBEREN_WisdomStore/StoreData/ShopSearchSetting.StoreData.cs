using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商城搜索设置：商城数据（StoreData）读取的金重、工费、品牌设置
    /// </summary>
    public partial class ShopSearchSetting
    {
        /// <summary>
        /// 客户搜索设置主键
        /// </summary>
        public string CustomerShopSearchId { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int EnabledMark { get; set; }
        /// <summary>
        /// 工费显示标志
        /// </summary>
        public int FeePriceMark { get; set; }
        /// <summary>
        /// 金重区间
        /// </summary>
        public List<GoldWeightItem> GoldWeightList { get; set; }
        /// <summary>
        /// 金重区间（JSON）
        /// </summary>
        public string GoldWeightJson { get; set; }
        /// <summary>
        /// 金重标志
        /// </summary>
        public int GoldWeightMark { get; set; }
        /// <summary>
        /// 商城金重标志
        /// </summary>
        public int GoldWeightShopMark { get; set; }
        /// <summary>
        /// 最大金重
        /// </summary>
        public decimal MaxGoldWeight { get; set; }
        /// <summary>
        /// 最小金重
        /// </summary>
        public decimal MinGoldWeight { get; set; }
        /// <summary>
        /// 品牌标志
        /// </summary>
        public bool BrandMark { get; set; }
    }
}
