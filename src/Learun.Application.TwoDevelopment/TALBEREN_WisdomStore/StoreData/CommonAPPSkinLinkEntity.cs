using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonAPPSkinLinkEntity
    /// </summary>
    [Table("STORE_CommonAPPSkinLink")]
    public class CommonAPPSkinLinkEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonAPPSkinLinkId { get; set; }
            /// <summary>
        /// APPSkinId
        /// </summary>
        public string APPSkinId { get; set; }
        /// <summary>
        /// StoreCustomerId
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// APPSkinLinkId
        /// </summary>
        public string APPSkinLinkId { get; set; }
        /// <summary>
        /// DeleteMark
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }

        #region 扩展操作
        /// <summary>
        /// 新增调用：生成主键（keyMark 为 true 时），填写创建时间与创建人
        /// </summary>
        public void Create<TUser>(TUser user, bool keyMark = true)
        {
            var entity = this;
            Learun.Util.Common.CommonMethod.Create(user, ref entity, keyMark);
        }

        /// <summary>
        /// 修改调用：填写修改时间与修改人
        /// </summary>
        public void Modify<TUser>(TUser user)
        {
            var entity = this;
            Learun.Util.Common.CommonMethod.Modify(user, ref entity);
        }
        #endregion
    }
}
