/*
 * Follow-up messages on feedback. GetList returns the messages for one feedback, newest first.
 * SaveModel inserts or updates a message and, in the same transaction, writes the feedback row the
 * caller passes.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 反馈跟进记录
    /// </summary>
    public class CommonFeedbackFollowMsgBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 跟进记录：feedbackId；新的在前
        /// </summary>
        public IEnumerable<FeedbackFollowMsgEntity> GetList(string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<FeedbackFollowMsgEntity> list = BaseRepository().FindList<FeedbackFollowMsgEntity>();
            string feedbackId = q.Get("feedbackId");
            // Without feedbackId, messages for all feedback are returned.
            if (feedbackId != null) list = list.Where(t => t.FeedbackId == feedbackId);
            return list.OrderByDescending(t => t.CreateDate).ToList();
        }

        /// <summary>
        /// 保存跟进记录，并改写反馈的进度
        /// </summary>
        public void SaveModel(string keyValue, FeedbackFollowMsgEntity followEntity, FeedbackEntity feedbackEntity)
        {
            // Both writes share this transaction, so a failure in the feedback update also
            // discards the message write.
            var db = BaseRepository().BeginTrans();
            try
            {
                if (keyValue.IsEmpty())
                {
                    followEntity.Create();
                    db.Insert(followEntity);
                }
                else
                {
                    followEntity.Modify(keyValue);
                    db.Update(followEntity);
                }
                if (feedbackEntity != null)
                {
                    // The feedback entity is written as given. The caller must set its key and any
                    // progress fields such as ReplyMark or ReplyDate, because this method changes
                    // none of them.
                    db.Update(feedbackEntity);
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                // The rethrow keeps the original exception and stack after the rollback.
                throw;
            }
        }
    }
}
