using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerApiLogEntity
    /// </summary>
    [Table("STORE_CustomerApiLog")]
    public class CustomerApiLogEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerApiLogId { get; set; }
            /// <summary>
        /// ApiCode
        /// </summary>
        public string ApiCode { get; set; }
        /// <summary>
        /// ApiLogId
        /// </summary>
        public string ApiLogId { get; set; }
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// KeyData
        /// </summary>
        public string KeyData { get; set; }
        /// <summary>
        /// StoreCustomerId
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// WechatNickName
        /// </summary>
        public string WechatNickName { get; set; }

        #region 扩展操作
        /// <summary>
        /// 新增调用：生成主键，填写创建时间
        /// </summary>
        public void Create()
        {
            this.CustomerApiLogId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
