using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单
    /// </summary>
    public partial class StoreClientOrderBLL : WisdomStoreBLL<ClientOrderEntity>
    {
        /// <summary>
        /// 符合条件的订单数（queryJson 逐字段，StartDate/EndDate 为下单时间区间）
        /// </summary>
        public int GetStoreOrderNum(string queryJson)
        {
            return GetList(queryJson).Count();
        }
    }
}
