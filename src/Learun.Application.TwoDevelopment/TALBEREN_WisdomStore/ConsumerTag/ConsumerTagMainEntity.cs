using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者标签关系
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerTagMain")]
    public partial class ConsumerTagMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ConsumerTagMainId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 消费者微信标识
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 标签ID
        /// </summary>
        public string TagId { get; set; }

        /// <summary>
        /// 浏览品类ID
        /// </summary>
        public string CateId { get; set; }
    }
}
