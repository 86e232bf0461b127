/*
 * Reads and saves raffle activities and their tasks in the WisdomStore database. GetList builds a
 * filter from the query JSON. GetEntitiesByQuery sorts that list newest first, maps each row to a
 * response model and pages it. SaveModel writes the activity first and then its task rows, all
 * inside one WisdomStoreRepository.InTrans callback.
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
    /// 抽奖活动
    /// </summary>
    public class StoreRaffleActivityBLL : StoreRaffleActivityIBLL
    {
        public IEnumerable<RaffleActivityEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            int? enabledMark = query.Int("EnabledMark");
            string keyword = query.Text("Keyword");
            // An EnabledMark of 1 keeps only enabled rows; any other value, or no value, applies
            // no enabled filter. Keyword matches any part of Title, and a null Title is treated as
            // empty.
            return WisdomStoreRepository.Open().FindList(QueryFilter.Build<RaffleActivityEntity>(queryJson, "ActivityId", "CustomerId", "OnLineMark").And(t =>
                (enabledMark != 1 || t.EnabledMark == 1)
                && (keyword == null || (t.Title ?? "").Contains(keyword))));
        }

        public IEnumerable<ResRaffleActivityModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            // Sorting happens before mapping, so results run by CreateDate from newest to oldest.
            // The Select is lazy and only runs when QueryJson.Page enumerates it.
            var list = GetList(queryJson).OrderByDescending(t => t.CreateDate).Select(t =>
            {
                var model = new ResRaffleActivityModel();
                t.Mapper(ref model);
                return model;
            });
            return QueryJson.Page(list, pagination);
        }

        public RaffleActivityEntity GetEntity(string keyValue)
        {
            return WisdomStoreRepository.Open().FindEntity<RaffleActivityEntity>(keyValue);
        }

        public void SaveModel(string keyValue, ResRaffleActivityEntity entity)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                var activity = entity.RaffleActivityEntity;
                // Insert when no key is given or the key has no stored row. On this path keyValue
                // is not copied into ActivityId: the body's ActivityId is kept, or Create is
                // called when it is empty. Example: keyValue "A1" is not found and the body's
                // ActivityId is "B2", so the row is inserted as "B2".
                if (keyValue.IsEmpty() || db.FindEntity<RaffleActivityEntity>(keyValue) == null)
                {
                    if (activity.ActivityId.IsEmpty())
                    {
                        activity.Create();
                    }
                    // A CreateDate sent by the caller is kept; only a null one becomes the current
                    // time.
                    activity.CreateDate = activity.CreateDate ?? DateTime.Now;
                    db.Insert(activity);
                }
                else
                {
                    // The key passed to the method overrides any ActivityId in the body, so the
                    // update targets keyValue.
                    activity.ActivityId = keyValue;
                    activity.ModifyDate = DateTime.Now;
                    db.Update(activity);
                }
                // Tasks are written after the activity so that a new activity already has its
                // ActivityId. A null task list means no task writes.
                foreach (var task in entity.ActivityTasks ?? new List<ActivityTaskEntity>())
                {
                    // A task without an ActivityId is attached to this activity; a task that has
                    // one keeps it.
                    task.ActivityId = task.ActivityId.IsEmpty() ? activity.ActivityId : task.ActivityId;
                    // An empty TaskId marks a new task. Any non-empty TaskId goes straight to
                    // Update, with no check that the row exists.
                    if (task.TaskId.IsEmpty())
                    {
                        task.TaskId = Guid.NewGuid().ToString();
                        task.CreateDate = task.CreateDate ?? DateTime.Now;
                        db.Insert(task);
                    }
                    else
                    {
                        db.Update(task);
                    }
                }
            });
        }
    }
}
