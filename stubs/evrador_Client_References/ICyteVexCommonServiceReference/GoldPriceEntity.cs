// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 金价（每个金价名称一行）
    /// </summary>
    [Table("ERP_GoldPrice")]
    public partial class GoldPriceEntity
    {
        /// <summary>
        /// 金价名称（BaseAU、BasePT、BaseAG、BasePD ...）
        /// </summary>
        [Key]
        public string GoldName { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public double? Price { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpTime { get; set; }
    }
}
