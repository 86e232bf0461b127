using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店小程序
    /// </summary>
    [Table("TJ_WeChat_APPMain")]
    public partial class APPMainEntity
    {
        /// <summary>
        /// 小程序ID
        /// </summary>
        [Key]
        public string APPMainId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 小程序密钥
        /// </summary>
        public string AppSecret { get; set; }
        /// <summary>
        /// 类别 1=会员小程序
        /// </summary>
        public int? CategoryType { get; set; }
        /// <summary>
        /// 来源
        /// </summary>
        public int? Source { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 分类（1收银机小程序）
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 微信来源
        /// </summary>
        public int? WeChatSource { get; set; }
        /// <summary>
        /// 启用标志
        /// </summary>
        public int? Enable { get; set; }
        /// <summary>
        /// 小程序原始ID
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.APPMainId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.APPMainId = keyValue;
        }
    }
}
