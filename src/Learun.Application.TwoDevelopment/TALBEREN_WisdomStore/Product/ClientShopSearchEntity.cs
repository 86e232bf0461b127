using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户商城搜索配置
    /// </summary>
    public partial class ClientShopSearchEntity
    {
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
