using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员标签
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerTagMain")]
    public partial class ConsumerTagMainEntity
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        [Key]
        public string ConsumerTagMainId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string TagMainName { get; set; }
        /// <summary>
        /// 系统标签标志
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// 自定义标志
        /// </summary>
        public int? CustomizationMark { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.ConsumerTagMainId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.ConsumerTagMainId = keyValue;
        }
    }
}
