using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreClientOrderBLL
    /// </summary>
    public partial class StoreClientOrderBLL : StoreQueryBLL<ClientOrderEntity>
    {
        /// <summary>
        /// 订单数
        /// </summary>
        public int GetStoreOrderNum(string queryJson)
        {
            return GetList(queryJson).Count();
        }
}
}
