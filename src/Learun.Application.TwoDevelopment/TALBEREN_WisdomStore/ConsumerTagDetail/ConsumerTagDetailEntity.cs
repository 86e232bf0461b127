using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员标签明细
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerTagDetail")]
    public partial class ConsumerTagDetailEntity
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        [Key]
        public string ConsumerTagDetailId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 标签ID
        /// </summary>
        public string ConsumerTagMainId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.ConsumerTagDetailId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.ConsumerTagDetailId = keyValue;
        }
    }
}
