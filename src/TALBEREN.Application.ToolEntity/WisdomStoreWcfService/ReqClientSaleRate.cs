using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户价格体系查询
    /// </summary>
    public class ReqClientSaleRate
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string SaleRateId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 价格体系类型
        /// </summary>
        public string GoldTypeFeeId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 工费加价模式
        /// </summary>
        public int? SaleRateType { get; set; }

        /// <summary>
        /// 金价加价模式
        /// </summary>
        public int? UnitGoldPriceMode { get; set; }
    }
}
