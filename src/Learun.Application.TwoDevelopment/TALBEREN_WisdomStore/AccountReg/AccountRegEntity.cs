using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 注册账号资料
    /// </summary>
    [Table("TJ_WisdomStore_AccountReg")]
    public class AccountRegEntity
    {
        #region 实体成员
        /// <summary>
        /// 注册ID
        /// </summary>
        [Key]
        public string AccountRegId { get; set; }
        /// <summary>
        /// 应用ID
        /// </summary>
        public string AppId { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string UserLoginName { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string UserLoginPassword { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string ShopBrandName { get; set; }
        /// <summary>
        /// 省
        /// </summary>
        public string Province { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// 区
        /// </summary>
        public string County { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 扩展参数
        /// </summary>
        public string ParameterA { get; set; }
        /// <summary>
        /// 审核标志（1待审核 2通过 3不通过）
        /// </summary>
        public int? CheckMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion

        #region 扩展操作
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.AccountRegId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
