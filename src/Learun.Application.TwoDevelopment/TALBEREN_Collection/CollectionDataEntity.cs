using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_Collection
{
    /// <summary>
    /// 访问采集数据
    /// </summary>
    [Table("STORE_CollectionData")]
    public class CollectionDataEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CollectionDataId { get; set; }
        /// <summary>
        /// 门店客户
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 访客
        /// </summary>
        public string CustomerSonId { get; set; }
        /// <summary>
        /// 应用（11 门店端、12 C端）
        /// </summary>
        public int? AppId { get; set; }
        /// <summary>
        /// 产品
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
            /// <summary>
        /// DataValue
        /// </summary>
        public string DataValue { get; set; }
        /// <summary>
        /// DicId
        /// </summary>
        public int? DicId { get; set; }

        #region 扩展操作
        /// <summary>
        /// 新增调用：生成主键，填写创建时间
        /// </summary>
        public void Create()
        {
            this.CollectionDataId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
