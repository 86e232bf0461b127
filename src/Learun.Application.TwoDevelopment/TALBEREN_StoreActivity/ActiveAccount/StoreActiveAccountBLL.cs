/*
 * Lists activity accounts as response models and saves accounts, inserting or updating them by
 * key.
 */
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
    public partial class StoreActiveAccountBLL : StoreActiveAccountIBLL
    {
        public IEnumerable<ResActiveAccountModel> GetEntitiesByQuery(string queryJson)
        {
            // QueryFilter.Build receives the query JSON along with the field names CustomerId,
            // VisitId and AccountId. Mapper copies each matching entity into a new
            // ResActiveAccountModel.
            return WisdomStoreRepository.Open().FindList(QueryFilter.Build<ActiveAccountEntity>(queryJson, "CustomerId", "VisitId", "AccountId")).Select(t =>
                {
                    var model = new ResActiveAccountModel();
                    t.Mapper(ref model);
                    return model;
                }).ToList();
        }

        public void SaveModel(string keyValue, ActiveAccountEntity entity)
        {
            var db = WisdomStoreRepository.Open();
            if (keyValue.IsEmpty())
            {
                // An insert keeps an AccountId the caller set. Only a blank id gets a new GUID
                // from Create, so a preset id also leaves CreateDate as given.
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
