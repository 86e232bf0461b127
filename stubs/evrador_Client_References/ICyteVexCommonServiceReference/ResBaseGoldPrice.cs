// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using Learun.Util;
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 基础金价
    /// </summary>
    public partial class ResBaseGoldPrice
    {
        /// <summary>
        /// 足金
        /// </summary>
        public decimal? BaseAU { get; set; }

        /// <summary>
        /// 铂金
        /// </summary>
        public decimal? BasePT { get; set; }

        /// <summary>
        /// 白银
        /// </summary>
        public decimal? BaseAG { get; set; }

        /// <summary>
        /// 钯金
        /// </summary>
        public decimal? BasePD { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpTime { get; set; }
    }

    /// <summary>
    /// 金价项
    /// </summary>
    public partial class ResWinGoldPrice
    {
        /// <summary>
        /// 金价名称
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

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
    }

    /// <summary>
    /// 接口返回
    /// </summary>
    public partial class ResultEntity
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public EnumCode Code { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string Msg { get; set; }
    }

    /// <summary>
    /// 接口返回（带数据）
    /// </summary>
    public partial class ResultEntity<T> : ResultEntity
    {
        /// <summary>
        /// 数据
        /// </summary>
        public T Data { get; set; }
    }
}
