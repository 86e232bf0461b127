using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TALBEREN.Application.ToolService.WisdomStore
{
    /// <summary>
    /// 成色的金料加价（V2）
    /// </summary>
    [Table("TalberenZJ_ClientV2AddPriceGolds")]
    public class ClientV2AddPriceGolds
    {
        #region 实体成员
        /// <summary>
        /// 金料加价ID
        /// </summary>
        [Key]
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 成色加价ID
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 件工费方式
        /// </summary>
        public int AccessoryCategoryMode { get; set; }
        /// <summary>
        /// 工费方式
        /// </summary>
        public int FeeCategoryMode { get; set; }
        /// <summary>
        /// 金料ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 加价方式
        /// </summary>
        public int PriceAddMode { get; set; }
        /// <summary>
        /// 金价方式
        /// </summary>
        public int GoldPriceCategory { get; set; }
        /// <summary>
        /// 金价单位A
        /// </summary>
        public decimal? GoldPriceUnitA { get; set; }
        /// <summary>
        /// 金价单位B
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }
        /// <summary>
        /// 克重分组
        /// </summary>
        public decimal? GroupGoldWeight { get; set; }
        /// <summary>
        /// 展示成色名
        /// </summary>
        public int PriceNameMark { get; set; }
        /// <summary>
        /// 展示克重
        /// </summary>
        public int GoldWeightMark { get; set; }
        /// <summary>
        /// 克重区间（Json）
        /// </summary>
        public string GoldWeightJson { get; set; }
        /// <summary>
        /// 展示工费
        /// </summary>
        public int FeeOpenMark { get; set; }
        /// <summary>
        /// 门店克重
        /// </summary>
        public int GoldWeightShopMark { get; set; }
        /// <summary>
        /// 展示金价
        /// </summary>
        public int GoldPriceShopMark { get; set; }
        /// <summary>
        /// 自定义
        /// </summary>
        public int UserDefinedMark { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 费用
        /// </summary>
        [NotMapped]
        public List<ClientAddPriceFees> AddPriceFees { get; set; }
        #endregion
    }
}
