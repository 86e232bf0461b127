/*
 * Maintains the product list of a special (LimitProductsEntity rows keyed by SpecialMainId).
 * GetList reads the list in creation order. InsertEntityList and EditEntityList run their writes
 * inside WisdomStoreRepository.InTrans. EditEntityList makes the stored list match the incoming
 * one by deleting dropped rows, inserting new ones and updating the rest. DeleteEntityList removes
 * rows by id.
 */
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动产品配置
    /// </summary>
    public partial class StoreLimitProductsBLL : StoreLimitProductsIBLL
    {
        public IEnumerable<LimitProductsEntity> GetList(string queryJson)
        {
            // When SpecialMainId is missing, the filter compares against the literal "-" rather
            // than null.
            string specialMainId = QueryJson.Parse(queryJson).Text("SpecialMainId") ?? "-";
            return WisdomStoreRepository.Open().FindList<LimitProductsEntity>(t => t.SpecialMainId == specialMainId).OrderBy(t => t.CreateDate).ToList();
        }

        public void InsertEntityList(List<LimitProductsEntity> entities)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                foreach (var entity in entities)
                {
                    // Any incoming id is overwritten, so every entity is inserted as a new row
                    // with a new key and creation time.
                    entity.LimitProductId = Guid.NewGuid().ToString();
                    entity.CreateDate = DateTime.Now;
                    db.Insert(entity);
                }
            });
        }

        public void EditEntityList(List<LimitProductsEntity> entities, string specialMainId)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                // Incoming ids mark the rows to keep. For example, stored A, B and C with incoming
                // A plus one new item deletes B and C, updates A and inserts the new item.
                var keep = new HashSet<string>(entities.Where(t => t.LimitProductId.IsNotEmpty()).Select(t => t.LimitProductId));
                // The delete runs before the inserts, so keys generated below are never removed by
                // it.
                db.Delete<LimitProductsEntity>(t => t.SpecialMainId == specialMainId && !keep.Contains(t.LimitProductId));
                foreach (var entity in entities)
                {
                    // SpecialMainId is filled in only when the entity has none, and an existing
                    // value is kept.
                    entity.SpecialMainId = entity.SpecialMainId ?? specialMainId;
                    if (entity.LimitProductId.IsEmpty())
                    {
                        entity.LimitProductId = Guid.NewGuid().ToString();
                        entity.CreateDate = DateTime.Now;
                        db.Insert(entity);
                    }
                    else
                    {
                        db.Update(entity);
                    }
                }
            });
        }

        public void DeleteEntityList(List<string> limitProductIds)
        {
            // A null list is treated as empty, so nothing is deleted.
            var ids = limitProductIds ?? new List<string>();
            WisdomStoreRepository.Open().Delete<LimitProductsEntity>(t => ids.Contains(t.LimitProductId));
        }
    }
}
