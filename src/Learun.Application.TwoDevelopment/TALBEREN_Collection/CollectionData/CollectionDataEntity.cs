using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 采集数据（客户端上传的浏览记录）
    /// </summary>
    [Table("TJ_Collection_CollectionData")]
    public class CollectionDataEntity
    {
        #region 实体成员
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CollectionDataId { get; set; }
        /// <summary>
        /// 字典ID（浏览的品类；浏览商品时为 1）
        /// </summary>
        public int? DicId { get; set; }
        /// <summary>
        /// 应用：11 微金，12 足金
        /// </summary>
        public int? AppId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 访客ID
        /// </summary>
        public string CustomerSonId { get; set; }
        /// <summary>
        /// 浏览的数据（商品ID）
        /// </summary>
        public string DataValue { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion

        #region 扩展操作
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CollectionDataId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
        /// <summary>
        /// 产品
        /// </summary>
        public string ProductId { get; set; }
    }
}
