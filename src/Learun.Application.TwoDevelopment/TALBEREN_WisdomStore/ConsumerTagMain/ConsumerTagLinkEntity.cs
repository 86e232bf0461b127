using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者标签关联
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerTagLink")]
    public class ConsumerTagLinkEntity
    {
        #region 实体成员
        /// <summary>
        /// 关联ID
        /// </summary>
        [Key]
        public string ConsumerTagLinkId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 消费者OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 类型（1标签 2浏览品类）
        /// </summary>
        public int? TagType { get; set; }
        /// <summary>
        /// 标签ID或品类ID
        /// </summary>
        public string TagId { get; set; }
        #endregion
    }
}
