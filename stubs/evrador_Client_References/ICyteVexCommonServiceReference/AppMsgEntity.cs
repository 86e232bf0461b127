// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 推送消息记录
    /// </summary>
    [Table("ERP_AppMsg")]
    public partial class AppMsgEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string AppMsgId { get; set; }

        /// <summary>
        /// 接收客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 关联单号
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 推送时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
