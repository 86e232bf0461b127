// Stand-in for the ERP's common API: one of its own tables, kept in the program's database.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP基础金价
    /// </summary>
    [Table("Erp_GoldPrice")]
    public partial class ErpGoldPriceEntity
    {
        /// <summary>
        /// 金价名称
        /// </summary>
        [Key]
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
        public DateTime? UpTime { get; set; }
    }
}
