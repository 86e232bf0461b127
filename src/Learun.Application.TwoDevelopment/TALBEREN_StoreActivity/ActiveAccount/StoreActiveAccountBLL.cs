using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动账户
    /// </summary>
    public class StoreActiveAccountBLL : StoreActiveAccountIBLL
    {
        public IEnumerable<ResActiveAccountModel> GetEntitiesByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("CustomerId");
            string visitId = query.Text("VisitId");
            string accountId = query.Text("AccountId");
            return StoreActivityDb.Repository().FindList<ActiveAccountEntity>(t =>
                (customerId == null || t.CustomerId == customerId)
                && (visitId == null || t.VisitId == visitId)
                && (accountId == null || t.AccountId == accountId)).Select(t =>
                {
                    var model = new ResActiveAccountModel();
                    t.Mapper(ref model);
                    return model;
                }).ToList();
        }

        public void SaveModel(string keyValue, ActiveAccountEntity entity)
        {
            var db = StoreActivityDb.Repository();
            if (keyValue.IsEmpty())
            {
                if (entity.AccountId.IsEmpty())
                {
                    entity.Create();
                }
                db.Insert(entity);
            }
            else
            {
                entity.AccountId = keyValue;
                db.Update(entity);
            }
        }
    }
}
