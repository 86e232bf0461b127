using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 基础金价
    /// </summary>
    [Table("TJ_WisdomStore_GoldPrice")]
    public partial class GoldPriceEntity
    {
        /// <summary>
        /// 金价ID
        /// </summary>
        [Key]
        public string GoldPriceId { get; set; }
        /// <summary>
        /// 品种（AU、AG、PT、PD）
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 价格（元/克）
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 报价时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.GoldPriceId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.GoldPriceId = keyValue;
        }
    }
}
