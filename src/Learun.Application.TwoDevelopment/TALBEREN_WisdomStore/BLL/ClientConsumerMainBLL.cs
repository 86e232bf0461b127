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
    /// 顾客
    /// </summary>
    public partial class ClientConsumerMainBLL : WisdomStoreBLL<ClientConsumerMainEntity>
    {
        /// <summary>
        /// 顾客分享带来的新顾客数（queryJson：CustomerId、ConsumerId 为分享人、StartDate/EndDate）
        /// </summary>
        public int GetConsumerShareNum(string queryJson)
        {
            var query = queryJson.ToJObject();
            string sharer = query["ConsumerId"]?.ToString();
            query.Remove("ConsumerId");
            query["ShareConsumerId"] = sharer;
            return GetList(query.ToString()).Count();
        }
    }
}
