// Stand-in for the ERP's common API: one of its own tables, kept in the program's database.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP推送给APP的消息
    /// </summary>
    [Table("Erp_AppMsg")]
    public partial class ErpAppMsgEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string MsgId { get; set; }
        /// <summary>
        /// 接收客户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
