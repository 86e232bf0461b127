/*
 * Reads and writes the settings that give a store clerk verification rights. GetEntitiesByQuery
 * filters settings by the query JSON and returns mapped response models. SaveModel inserts or
 * updates one setting. SaveBatch deletes and then inserts many settings inside one
 * WisdomStoreRepository.InTrans callback.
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
    /// 核销权限配置
    /// </summary>
    public partial class StoreVerifyClerkConfigBLL
    {
        /// <summary>
        /// 查询核销权限配置
        /// </summary>
        /// <param name="queryJson">CustomerId、VerifyClerkConfigId、CustomerClerkId、EnabledMark（1只取有效）</param>
        public IEnumerable<ResVerifyClerkConfigModel> GetEntitiesByQuery(string queryJson)
        {
            // Only an EnabledMark of 1 limits the results to enabled settings; other values leave
            // them unfiltered.
            int? enabledMark = QueryJson.Parse(queryJson).Int("EnabledMark");
            return WisdomStoreRepository.Open().FindList(QueryFilter.Build<VerifyClerkConfigEntity>(queryJson, "CustomerId", "VerifyClerkConfigId", "CustomerClerkId")
                .And(t => enabledMark != 1 || t.EnabledMark == 1)).Select(t =>
                {
                    var model = new ResVerifyClerkConfigModel();
                    t.Mapper(ref model);
                    return model;
                }).ToList();
        }

        /// <summary>
        /// 保存核销权限配置（主键为空新增）
        /// </summary>
        public void SaveModel(VerifyClerkConfigEntity entity)
        {
            var db = WisdomStoreRepository.Open();
            // Insert when the id is empty or has no stored row. Create then replaces any id the
            // caller sent with a new Guid.
            if (entity.VerifyClerkConfigId.IsEmpty() || db.FindEntity<VerifyClerkConfigEntity>(entity.VerifyClerkConfigId) == null)
            {
                // Create forces EnabledMark to 1, so the caller's value is saved first and put
                // back afterwards. Example: an input of 0 is saved as 0, while null ends as 1.
                int? enabledMark = entity.EnabledMark;
                entity.Create();
                entity.EnabledMark = enabledMark ?? entity.EnabledMark;
                db.Insert(entity);
            }
            else
            {
                db.Update(entity);
            }
        }

        /// <summary>
        /// 批量新增与删除核销权限配置
        /// </summary>
        public void SaveBatch(List<VerifyClerkConfigEntity> insertList, List<string> deleteIds)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                // Deletes run before inserts, so an id that appears in both lists ends up as the
                // newly inserted row. Null lists are treated as empty.
                foreach (string id in deleteIds ?? new List<string>())
                {
                    db.Delete<VerifyClerkConfigEntity>(id);
                }
                foreach (var entity in insertList ?? new List<VerifyClerkConfigEntity>())
                {
                    // Entities are inserted as given, without calling Create, so the caller must
                    // set VerifyClerkConfigId and CreateDate.
                    db.Insert(entity);
                }
            });
        }
    }
}
