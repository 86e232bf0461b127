using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 购物车查询
    /// </summary>
    public partial class ReqPlusCartList
    {
        /// <summary>
        /// 购物车ID
        /// </summary>
        public List<string> CartIds { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
