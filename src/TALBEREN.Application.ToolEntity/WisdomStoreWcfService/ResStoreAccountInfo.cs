using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店客户端账号简要信息
    /// </summary>
    public class ResStoreAccountInfo
    {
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
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 门店数据设置
        /// </summary>
        public string Attributes { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 设备码
        /// </summary>
        public string MachineCode { get; set; }

        /// <summary>
        /// 设备编码
        /// </summary>
        public string MachineEnCode { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string MachineId { get; set; }

        /// <summary>
        /// 是否展示克重
        /// </summary>
        public int? ShowGoldWeightMark { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }
    }
}
