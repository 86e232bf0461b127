/*
 * Reads and writes activity tasks. GetEntitiesByQuery parses the query JSON, filters tasks in the
 * repository, optionally keeps only those tied to the customer's raffle activities, then maps them
 * to response models ordered by task number. SaveEntity inserts when the key is empty and updates
 * otherwise.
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
    /// 活动任务
    /// </summary>
    public partial class StoreActivityTaskBLL : StoreActivityTaskIBLL
    {
        public IEnumerable<ResActivityTaskModel> GetEntitiesByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string activityId = query.Text("ActivityId");
            string customerId = query.Text("CustomerId");
            int? enabledMark = query.Int("EnabledMark");
            int? systemMark = query.Int("SystemMark", "sysMark");
            var db = WisdomStoreRepository.Open();
            // A system-task query (SystemMark 1) ignores ActivityId. SystemMark 0 keeps tasks
            // whose SystemMark is anything but 1, including null. EnabledMark filters only when it
            // is 1.
            var tasks = db.FindList(QueryFilter.Build<ActivityTaskEntity>(queryJson, "TaskId", "TaskNo").And(t =>
                // 系统任务不属于任何活动
                (activityId == null || systemMark == 1 || t.ActivityId == activityId)
                && (enabledMark != 1 || t.EnabledMark == 1)
                && (systemMark == null || (systemMark == 1 ? t.SystemMark == 1 : t.SystemMark != 1))));
            if (customerId != null)
            {
                // System tasks are kept here too; store tasks stay only if their activity belongs
                // to this customer.
                var activityIds = new HashSet<string>(db.FindList<RaffleActivityEntity>(t => t.CustomerId == customerId).Select(t => t.ActivityId));
                tasks = tasks.Where(t => t.SystemMark == 1 || activityIds.Contains(t.ActivityId));
            }
            return tasks.OrderBy(t => t.TaskNo).Select(t =>
            {
                var model = new ResActivityTaskModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }

        public void SaveEntity(string keyValue, ActivityTaskEntity entity)
        {
            var db = WisdomStoreRepository.Open();
            if (keyValue.IsEmpty())
            {
                entity.TaskId = Guid.NewGuid().ToString();
                // A caller-supplied CreateDate is kept.
                entity.CreateDate = entity.CreateDate ?? DateTime.Now;
                db.Insert(entity);
            }
            else
            {
                // keyValue overrides any TaskId already on the entity.
                entity.TaskId = keyValue;
                db.Update(entity);
            }
        }
    }
}
