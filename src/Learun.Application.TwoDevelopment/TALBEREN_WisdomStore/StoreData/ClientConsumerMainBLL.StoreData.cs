using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using Learun.DataBase.Repository;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientConsumerMainBLL
    /// </summary>
    public partial class ClientConsumerMainBLL : StoreQueryBLL<ClientConsumerMainEntity>
    {
            /// <summary>
        /// 消费者分享带来的新消费者数（queryJson：CustomerId、ConsumerId 分享人、StartDate、EndDate）
        /// </summary>
        public int GetConsumerShareNum(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = query["CustomerId"]?.ToString();
            string consumerId = query["ConsumerId"]?.ToString();
            DateTime? start = query["StartDate"]?.ToString().IsEmpty() == false ? query["StartDate"].ToString().ToDate() : (DateTime?)null;
            DateTime? end = query["EndDate"]?.ToString().IsEmpty() == false ? query["EndDate"].ToString().ToDate() : (DateTime?)null;
            return BaseRepository().FindList<ClientConsumerMainEntity>(t => true)
                .Count(t => t.CustomerId == customerId && t.ShareConsumerId == consumerId
                    && (start == null || t.CreateDate >= start) && (end == null || t.CreateDate <= end));
        }
}
}
