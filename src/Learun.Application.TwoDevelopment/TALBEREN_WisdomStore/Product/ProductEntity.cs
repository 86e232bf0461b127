using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店商品
    /// </summary>
    [Table("TJ_WisdomStore_Product")]
    public partial class ProductEntity
    {
        #region 实体成员
        /// <summary>
        /// 商品ID
        /// </summary>
        [Key]
        public string ProductId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 克重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public int? StockQuantity { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double? CostPrice { get; set; }
        /// <summary>
        /// 最小金重
        /// </summary>
        public double? MinGoldWeight { get; set; }
        /// <summary>
        /// 最大金重
        /// </summary>
        public double? MaxGoldWeight { get; set; }
        /// <summary>
        /// 主石标志
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 材质ID
        /// </summary>
        public string MaterialId { get; set; }
        #endregion
        /// <summary>
        /// 商品数字ID
        /// </summary>
        public int? ProductIntId { get; set; }
        /// <summary>
        /// 内部款号
        /// </summary>
        public string InternalGoodsNo { get; set; }
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 品类子项ID
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// 品类子项名称
        /// </summary>
        public string CategoryItemName { get; set; }
        /// <summary>
        /// 分类ID
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string ClassificationName { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 成色子项名称
        /// </summary>
        public string GoldTypeItemName { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 标签子项ID（逗号分隔）
        /// </summary>
        public string TagItemIds { get; set; }
        /// <summary>
        /// 标签文字（逗号分隔）
        /// </summary>
        public string TagsStr { get; set; }
        /// <summary>
        /// 所在推荐位ID（ProductTopId，逗号分隔）
        /// </summary>
        public string ProductTopIds { get; set; }
        /// <summary>
        /// 平台
        /// </summary>
        public int? Platform { get; set; }
        /// <summary>
        /// 售价类型（1填金价）
        /// </summary>
        public int SellPriceType { get; set; }
        /// <summary>
        /// 工费
        /// </summary>
        public double SaleFeePrice { get; set; }
        /// <summary>
        /// 工费单位（2按克）
        /// </summary>
        public int SaleFeePriceUnit { get; set; }
        /// <summary>
        /// 其他费用
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
        /// <summary>
        /// 其他费用单位（2按克）
        /// </summary>
        public int SaleOtherFeePriceUnit { get; set; }
        /// <summary>
        /// 配件费
        /// </summary>
        public double AccessoryFeePrice { get; set; }
        /// <summary>
        /// 其他工费
        /// </summary>
        public double OtherFeePrice { get; set; }
        /// <summary>
        /// 详情
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 视频
        /// </summary>
        public string VideoUrl { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName { get; set; }
        /// <summary>
        /// 库存展示模式
        /// </summary>
        public int? StockShowModel { get; set; }
        /// <summary>
        /// 销量
        /// </summary>
        public int? OrderCount { get; set; }
        /// <summary>
        /// 四九转三九标识
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
