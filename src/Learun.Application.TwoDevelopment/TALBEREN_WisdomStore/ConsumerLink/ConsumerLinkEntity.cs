using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员推荐关系
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerLink")]
    public partial class ConsumerLinkEntity
    {
        /// <summary>
        /// 关系ID
        /// </summary>
        [Key]
        public string ConsumerLinkId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 上级会员ID
        /// </summary>
        public string ParentConsumerId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerId { get; set; }
        /// <summary>
        /// 层级
        /// </summary>
        public int? LevelNums { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.ConsumerLinkId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.ConsumerLinkId = keyValue;
        }
    }
}
