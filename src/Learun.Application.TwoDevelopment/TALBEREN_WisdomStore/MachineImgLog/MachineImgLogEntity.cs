using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 设备扫描图片记录
    /// </summary>
    [Table("TJ_WisdomStore_MachineImgLog")]
    public class MachineImgLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 记录ID
        /// </summary>
        [Key]
        public string MachineImgLogId { get; set; }
        /// <summary>
        /// 图片分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImgUrl { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string MachineId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
