using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商家用户登陆结果（写入Token缓存）
    /// </summary>
    public class ResCustomerLogin
    {
        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 门店账号ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 门店账号ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 门店账号编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 在线标识
        /// </summary>
        public string OnlineMark { get; set; }

        /// <summary>
        /// 过期时间（秒）
        /// </summary>
        public int ExpireTime { get; set; }

        /// <summary>
        /// 失效时间
        /// </summary>
        public DateTime FailTime { get; set; }

        /// <summary>
        /// 是否展示克重
        /// </summary>
        public int? ShowGoldWeightMark { get; set; }

        /// <summary>
        /// 首页签名
        /// </summary>
        public string TempSign { get; set; }

        /// <summary>
        /// 登录设备
        /// </summary>
        public ResMachineMain Machine { get; set; }

        /// <summary>
        /// 门店地址链接
        /// </summary>
        public string StoreAddress { get; set; }

        /// <summary>
        /// 企业版标识
        /// </summary>
        public string PlusMark { get; set; }

        /// <summary>
        /// 管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
    }
}
