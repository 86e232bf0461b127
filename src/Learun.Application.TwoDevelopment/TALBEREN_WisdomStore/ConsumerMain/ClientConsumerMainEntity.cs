using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerMain")]
    public partial class ClientConsumerMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 消费者ID
        /// </summary>
        [Key]
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 小程序ID
        /// </summary>
        public string CustomerAPPExpandId { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// UnionId
        /// </summary>
        public string UnionId { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImgUrl { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 消费者编码
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// 消费者序号
        /// </summary>
        public int? ConsumerIntId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        #endregion
    }
}
