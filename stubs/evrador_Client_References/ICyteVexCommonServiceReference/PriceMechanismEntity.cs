// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 标价机制的金价加价项
    /// </summary>
    [Table("ERP_PriceMechanism")]
    public partial class PriceMechanismEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string PriceMechanismFeeId { get; set; }

        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 标价机制名称
        /// </summary>
        public string PriceMechanismName { get; set; }

        /// <summary>
        /// 金价名称（加价项，对应 ERP_GoldPrice.GoldName）
        /// </summary>
        public string GoldTypeFeeId { get; set; }

        /// <summary>
        /// 加价项名称
        /// </summary>
        public string GoldTypeFeeName { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }

        /// <summary>
        /// 类别（1 零售，2 回收）
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
