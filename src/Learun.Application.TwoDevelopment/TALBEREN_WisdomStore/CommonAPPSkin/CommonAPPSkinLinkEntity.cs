using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户使用的皮肤
    /// </summary>
    [Table("TJ_WisdomStore_CommonAPPSkinLink")]
    public partial class CommonAPPSkinLinkEntity
    {
        #region 实体成员
        /// <summary>
        /// 关联ID
        /// </summary>
        [Key]
        public string APPSkinLinkId { get; set; }
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 门店账号ID
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
