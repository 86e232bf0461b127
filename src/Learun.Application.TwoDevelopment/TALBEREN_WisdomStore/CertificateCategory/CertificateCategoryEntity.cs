/*
 * Maps certificate groups to their table. Create gives a new row a GUID key and the current time,
 * and Modify sets the key of the row being edited before it is saved.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 证书组
    /// </summary>
    [Table("TJ_WisdomStore_CertificateCategory")]
    public partial class CertificateCategoryEntity
    {
        /// <summary>
        /// 证书组ID
        /// </summary>
        [Key]
        public string CertificateCategoryId { get; set; }
        /// <summary>
        /// 证书组名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            // Overwrites any key already set.
            this.CertificateCategoryId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            // Only the key is set; CreateDate is left as supplied.
            this.CertificateCategoryId = keyValue;
        }
    }
}
