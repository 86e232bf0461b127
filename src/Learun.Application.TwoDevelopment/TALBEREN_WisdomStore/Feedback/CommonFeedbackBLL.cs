/*
 * Member feedback records from the WisdomStore database. GetFeedbackModels loads non-deleted
 * feedback, filters it in memory, sorts it newest first, and attaches each item's latest follow
 * message as its reply. It pages in memory when pagination is given. SaveEntity inserts or updates
 * through the entity's Create and Modify helpers.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户反馈
    /// </summary>
    public class CommonFeedbackBLL : CommonFeedbackIBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 反馈记录：ConsumerMainId、CustomerId、FeedbackId、ReplyMark；新的在前，带最新回复
        /// </summary>
        public IEnumerable<ResFeedbackModel> GetFeedbackModels(string queryJson, Pagination pagination)
        {
            var q = new QueryParam(queryJson);
            var db = BaseRepository();
            // Only the DeleteMark condition runs in the database. The optional filters below apply
            // in memory.
            IEnumerable<FeedbackEntity> list = db.FindList<FeedbackEntity>(t => t.DeleteMark != 1);
            string consumerMainId = q.Get("consumerMainId");
            if (consumerMainId != null) list = list.Where(t => t.ConsumerMainId == consumerMainId);
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string feedbackId = q.Get("feedbackId");
            if (feedbackId != null) list = list.Where(t => t.FeedbackId == feedbackId);
            int? replyMark = q.GetInt("replyMark");
            // A null ReplyMark counts as 0, the same default SaveEntity writes on insert. So
            // replyMark=0 also finds feedback whose mark was never set.
            if (replyMark != null) list = list.Where(t => (t.ReplyMark ?? 0) == replyMark);
            // Every follow message is loaded once, newest first. FirstOrDefault below therefore
            // returns each feedback's latest message, whichever StaffMark it has.
            var follows = db.FindList<FeedbackFollowMsgEntity>().OrderByDescending(t => t.CreateDate).ToList();
            var result = list.OrderByDescending(t => t.CreateDate).Select(t =>
            {
                var model = new ResFeedbackModel();
                t.Mapper(ref model);
                var follow = follows.FirstOrDefault(f => f.FeedbackId == t.FeedbackId);
                // Feedback with no follow message gets null reply content and images.
                model.ReplyContent = follow?.FollowContent;
                model.ReplayImageJson = follow?.ImageJson;
                return model;
            }).ToList();
            if (pagination != null)
            {
                // records holds the full count before slicing. For example, 25 matches with 10
                // rows per page sets records to 25 and returns at most 10 items.
                pagination.records = result.Count;
                return result.Skip(PageSort.Offset(pagination)).Take(pagination.rows).ToList();
            }
            return result;
        }

        /// <summary>
        /// 按主键取反馈
        /// </summary>
        public FeedbackEntity GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<FeedbackEntity>(keyValue);
        }

        /// <summary>
        /// 保存反馈（主键为空新增）
        /// </summary>
        public void SaveEntity(string keyValue, FeedbackEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                entity.Create();
                // Create assigns a new id, CreateDate and DeleteMark 0. ReplyMark is given 0 here
                // only when the caller left it null.
                entity.ReplyMark = entity.ReplyMark ?? 0;
                BaseRepository().Insert(entity);
            }
            else
            {
                // The update writes the entity as passed, so fields the caller left null go to the
                // update as null.
                entity.Modify(keyValue);
                BaseRepository().Update(entity);
            }
        }
    }
}
