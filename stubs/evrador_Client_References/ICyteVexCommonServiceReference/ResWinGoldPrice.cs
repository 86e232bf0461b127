// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 基础金价
    /// </summary>
    public partial class ResWinGoldPrice
    {
        /// <summary>
        /// 金价名称（BaseAU/AU750/BasePT/BasePT999/BaseAG/BasePD）
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 金价（元/克）
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string DateTime { get; set; }
    }
}
