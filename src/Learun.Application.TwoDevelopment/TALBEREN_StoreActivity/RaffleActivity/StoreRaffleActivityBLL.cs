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
    /// 抽奖活动
    /// </summary>
    public class StoreRaffleActivityBLL : StoreRaffleActivityIBLL
    {
        public IEnumerable<RaffleActivityEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string activityId = query.Text("ActivityId");
            string customerId = query.Text("CustomerId");
            int? enabledMark = query.Int("EnabledMark");
            int? onLineMark = query.Int("OnLineMark");
            int? systemMark = query.Int("SystemMark");
            string keyword = query.Text("Keyword");
            return StoreActivityDb.Repository().FindList<RaffleActivityEntity>(t =>
                (activityId == null || t.ActivityId == activityId)
                && (customerId == null || t.CustomerId == customerId)
                && (enabledMark != 1 || t.EnabledMark == 1)
                && (onLineMark == null || t.OnLineMark == onLineMark)
                && (systemMark != 1 || t.SystemMark == 1)
                && (keyword == null || (t.Title ?? "").Contains(keyword)));
        }

        public IEnumerable<ResRaffleActivityModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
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
            return StoreActivityDb.Repository().FindEntity<RaffleActivityEntity>(keyValue);
        }

        public void SaveModel(string keyValue, ResRaffleActivityEntity entity)
        {
            IRepository db = StoreActivityDb.Repository().BeginTrans();
            try
            {
                var activity = entity.RaffleActivityEntity;
                if (keyValue.IsEmpty() || db.FindEntity<RaffleActivityEntity>(keyValue) == null)
                {
                    if (activity.ActivityId.IsEmpty())
                    {
                        activity.Create();
                    }
                    activity.CreateDate = activity.CreateDate ?? DateTime.Now;
                    db.Insert(activity);
                }
                else
                {
                    activity.ActivityId = keyValue;
                    activity.ModifyDate = DateTime.Now;
                    db.Update(activity);
                }
                foreach (var task in entity.ActivityTasks ?? new List<ActivityTaskEntity>())
                {
                    task.ActivityId = task.ActivityId.IsEmpty() ? activity.ActivityId : task.ActivityId;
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
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
