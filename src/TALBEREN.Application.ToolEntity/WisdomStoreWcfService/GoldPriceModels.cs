using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 金价项
    /// </summary>
    public partial class ResGoldPriceModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string GoldName { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string DateTime { get; set; }
    }

    /// <summary>
    /// 零售/回收金价
    /// </summary>
    public partial class ResRetailGoldPriceModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public List<ResGoldPriceModel> List { get; set; }
    }

    /// <summary>
    /// 客户价格体系
    /// </summary>
    public partial class ResCustomerPriceRate
    {
        /// <summary>
        /// 加价设置
        /// </summary>
        public List<ClientAddPriceModel> ClientAddPriceList { get; set; }
    }

    /// <summary>
    /// 门店账户信息
    /// </summary>
    public partial class ResGetAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string Encode { get; set; }

        /// <summary>
        /// 企业版标识
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 零售门店标识
        /// </summary>
        public int? RetailMark { get; set; }
    }
}
