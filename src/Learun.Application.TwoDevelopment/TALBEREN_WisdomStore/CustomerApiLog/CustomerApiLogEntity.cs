using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 访客接口记录（商品浏览）
    /// </summary>
    [Table("TJ_WisdomStore_CustomerApiLog")]
    public partial class CustomerApiLogEntity : WisdomStoreEntityBase
    {
        #region 实体成员
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ApiLogId { get; set; }
        /// <summary>
        /// 类别：1 微金，2 足金
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// 接口
        /// </summary>
        public string ApiCode { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 访客（门店会员）ID
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// 访客微信ID
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// 访客微信昵称
        /// </summary>
        public string WechatNickName { get; set; }
        /// <summary>
        /// 浏览的数据（商品ID）
        /// </summary>
        public string KeyData { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion

        #region 扩展操作
        /// <summary>
        /// 新增调用：生成主键，填写创建时间
        /// </summary>
        public void Create()
        {
            this.ApiLogId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
