using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 账号注册v2请求
    /// </summary>
    public partial class ReqAccountRegisterEntity
    {
        /// <summary>
        /// 注册ID
        /// </summary>
        public string AccountRegId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string LoginPassword { get; set; }

        /// <summary>
        /// 确认密码
        /// </summary>
        public string PasswordTwo { get; set; }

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
        /// 推荐人
        /// </summary>
        public string ParameterA { get; set; }

        /// <summary>
        /// 短信验证
        /// </summary>
        public ReqCheckMobileEntity ReqCheckMobileEntity { get; set; }
    }
}
