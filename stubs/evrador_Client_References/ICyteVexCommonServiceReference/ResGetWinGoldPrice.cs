// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 金价
    /// </summary>
    public partial class ResGetWinGoldPrice
    {
        /// <summary>
        /// 金价名称
        /// </summary>
        public string GoldName { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string DateTime { get; set; }
    }
}
