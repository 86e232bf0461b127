/*
 * Reads and writes payment records. GetList turns the query JSON into a filter over a fixed set of
 * columns, and SaveEntity inserts or updates depending on whether a key is passed.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者支付记录
    /// </summary>
    public partial class StoreConsumerPayLogBLL : StoreConsumerPayLogIBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取支付记录
        /// </summary>
        /// <param name="queryJson">查询参数：PayLogId、PayLogNo、OrderId、OrderNo、OutTradeNo（即订单号）、CustomerId、PayMark</param>
        public IEnumerable<ConsumerPayLogEntity> GetList(string queryJson)
        {
            // An empty query string becomes an empty object, so no filter keys are set.
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            // OutTradeNo is an alias for OrderNo and is copied over only when OrderNo is absent,
            // so an explicit OrderNo wins.
            if (query["OutTradeNo"] != null && query["OrderNo"] == null)
            {
                query["OrderNo"] = query["OutTradeNo"];
            }
            // Only these six keys are handed to the filter builder.
            return BaseRepository().FindList(QueryFilter.Build<ConsumerPayLogEntity>(query.ToString(), "PayLogId", "PayLogNo", "OrderId", "OrderNo", "CustomerId", "PayMark"));
        }

        /// <summary>
        /// 保存支付记录：主键为空时新增，否则修改
        /// </summary>
        public void SaveEntity(string keyValue, ConsumerPayLogEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                // A caller-supplied PayLogId is kept. Create runs only when none is set and gives
                // the row a new GUID and CreateDate.
                if (entity.PayLogId.IsEmpty())
                {
                    entity.Create();
                }
                BaseRepository().Insert(entity);
            }
            else
            {
                // The key argument overrides any PayLogId already on the entity.
                entity.PayLogId = keyValue;
                entity.ModifyDate = DateTime.Now;
                BaseRepository().Update(entity);
            }
        }
    }
}
