/*
 * Manages the prize pool. GetList filters prizes from query JSON, and GetEntitiesByQuery sorts
 * them newest first, maps them and pages them. Saves go through one private Save method, either
 * singly on a fresh repository or as a batch inside one WisdomStoreRepository.InTrans call.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 奖品池
    /// </summary>
    public partial class StoreActivityPrizeBLL : StoreActivityPrizeIBLL
    {
        public IEnumerable<ActivityPrizeEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            List<string> prizeIds = query.List("PrizeIds");
            int? enabledMark = query.Int("EnabledMark");
            string keyword = query.Text("Keyword");
            // PrizeIds restricts results to the listed ids when present, so an empty list matches
            // nothing. EnabledMark narrows results only when it equals 1; other values such as 0
            // add no filter. Keyword matches a substring of PrizeName, with a null name treated as
            // empty.
            return WisdomStoreRepository.Open().FindList(QueryFilter.Build<ActivityPrizeEntity>(queryJson, "PrizeId", "CustomerId", "PrizeType").And(t =>
                (prizeIds == null || prizeIds.Contains(t.PrizeId))
                && (enabledMark != 1 || t.EnabledMark == 1)
                && (keyword == null || (t.PrizeName ?? "").Contains(keyword))));
        }

        public IEnumerable<ResActivityPrizeModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            var list = GetList(queryJson).OrderByDescending(t => t.CreateDate).Select(t =>
            {
                var model = new ResActivityPrizeModel();
                t.Mapper(ref model);
                return model;
            });
            return QueryJson.Page(list, pagination);
        }

        public void SaveEntity(string keyValue, ActivityPrizeEntity entity)
        {
            Save(WisdomStoreRepository.Open(), keyValue, entity);
        }

        public void SaveModels(List<ActivityPrizeEntity> entities)
        {
            // The whole batch is saved in one InTrans callback. Each entity's own PrizeId decides
            // whether it is inserted (blank id) or updated.
            WisdomStoreRepository.InTrans(db =>
            {
                foreach (var entity in entities)
                {
                    Save(db, entity.PrizeId, entity);
                }
            });
        }

        private static void Save(IRepository db, string keyValue, ActivityPrizeEntity entity)
        {
            // On insert, Save assigns a new GUID, generates a PrizeNo only when blank, sets
            // EnabledMark to 1 when null, and stamps CreateDate. Updates write the entity as
            // given.
            if (keyValue.IsEmpty())
            {
                entity.PrizeId = Guid.NewGuid().ToString();
                entity.PrizeNo = entity.PrizeNo.IsEmpty() ? Str.GenUniqueNo0Text() : entity.PrizeNo;
                entity.EnabledMark = entity.EnabledMark ?? 1;
                entity.CreateDate = DateTime.Now;
                db.Insert(entity);
            }
            else
            {
                entity.PrizeId = keyValue;
                db.Update(entity);
            }
        }
    }
}
