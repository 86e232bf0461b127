using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 加价品类的成色金价设置
    /// </summary>
    [Table("TalberenZJ_ClientV2AddPriceGolds")]
    public partial class ClientV2AddPriceGoldsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 加价品类主键
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 金价类型（1基础金价加价 2固定金价）
        /// </summary>
        public int? GoldPriceCategory { get; set; }
        /// <summary>
        /// 基础金价加价（元/克）
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// 固定金价（元/克）
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// 计价方式（1重量定价 2件价 3混合）
        /// </summary>
        public int? PriceAddMode { get; set; }
        /// <summary>
        /// 工费计算方式
        /// </summary>
        public int? FeeCategoryMode { get; set; }
        /// <summary>
        /// 工费开关
        /// </summary>
        public int? FeeOpenMark { get; set; }
        /// <summary>
        /// 配件计价方式
        /// </summary>
        public int? AccessoryCategoryMode { get; set; }
        /// <summary>
        /// 金价展示开关
        /// </summary>
        public int? GoldPriceShopMark { get; set; }
        /// <summary>
        /// 克重开关
        /// </summary>
        public int? GoldWeightMark { get; set; }
        /// <summary>
        /// 克重展示开关
        /// </summary>
        public int? GoldWeightShopMark { get; set; }
        /// <summary>
        /// 分组克重
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// 金价名称展示（1展示）
        /// </summary>
        public int? PriceNameMark { get; set; }
        /// <summary>
        /// 用户自定义标识
        /// </summary>
        public int? UserDefinedMark { get; set; }
        /// <summary>
        /// 克重区间（JSON）
        /// </summary>
        public string GoldWeightJson { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 加价品类ID（取自加价品类）
        /// </summary>
        [NotMapped]
        public string PriceAddId { get; set; }
        /// <summary>
        /// 基础金价名称（取自系统成色设置）
        /// </summary>
        [NotMapped]
        public string GoldTypePriceBase { get; set; }
        /// <summary>
        /// 工费区间
        /// </summary>
        [NotMapped]
        public List<ClientAddPriceFeesEntity> AddPriceFees { get; set; }
    }
}
