/*
 * Reads and saves consumer (member) rows in the store database. GetList loads every row whose
 * DeleteMark is not 1 and narrows that set in memory by each query key that is present.
 * GetEntityByQuery takes the first row of that list. SaveEntity fills in a sequential integer id
 * and a "C"-prefixed code when either is missing, then inserts or updates depending on whether a
 * key was passed, and WcfSaveEntity takes the same path. Each method opens its own repository, so
 * no two calls share a transaction.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员（消费者）
    /// </summary>
    public partial class ClientConsumerMainBLL : ClientConsumerMainIBLL
    {
        /// <summary>
        /// Each call makes a new repository on the store connection; none is cached or shared.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 按条件查询会员（consumerMainId、uniqueId/openId、unionId、customerId、mobile）
        /// </summary>
        public IEnumerable<ClientConsumerMainEntity> GetList(string queryJson)
        {
            var q = new QueryParam(queryJson);
            IEnumerable<ClientConsumerMainEntity> list = BaseRepository().FindList<ClientConsumerMainEntity>(t => t.DeleteMark != 1);
            string consumerMainId = q.Get("consumerMainId");
            if (consumerMainId != null) list = list.Where(t => t.ConsumerMainId == consumerMainId);
            // uniqueId wins over openId when both are given, and either one is matched against
            // OpenId.
            string openId = q.Get("uniqueId") ?? q.Get("openId");
            if (openId != null) list = list.Where(t => t.OpenId == openId);
            string unionId = q.Get("unionId");
            if (unionId != null) list = list.Where(t => t.UnionId == unionId);
            string customerId = q.Get("customerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string mobile = q.Get("mobile");
            if (mobile != null) list = list.Where(t => t.Mobile == mobile);
            // Filters whose key is absent are skipped, so an empty query returns every undeleted
            // member.
            return list.ToList();
        }

        /// <summary>
        /// 按条件取一个会员
        /// </summary>
        public ClientConsumerMainEntity GetEntityByQuery(string queryJson)
        {
            return GetList(queryJson).FirstOrDefault();
        }

        /// <summary>
        /// 按主键取会员
        /// </summary>
        public ClientConsumerMainEntity GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<ClientConsumerMainEntity>(keyValue);
        }

        /// <summary>
        /// 保存会员：主键为空新增；没有会员编码时补上编码
        /// </summary>
        public void SaveEntity(string keyValue, ClientConsumerMainEntity entity)
        {
            var db = BaseRepository();
            if (entity.ConsumerIntId == null || entity.ConsumerCode.IsEmpty())
            {
                // The maximum is taken over all rows, deleted ones included. On an empty table Max
                // returns null, so the first member gets 1.
                int maxId = db.FindList<ClientConsumerMainEntity>().Max(t => t.ConsumerIntId) ?? 0;
                entity.ConsumerIntId = entity.ConsumerIntId ?? maxId + 1;
                // An existing ConsumerIntId is kept and only the code is rebuilt from it. For
                // example, a max of 41 gives id 42 and code C000042, and ids above 999999 simply
                // produce more digits.
                entity.ConsumerCode = "C" + entity.ConsumerIntId.Value.ToString("D6");
            }
            if (keyValue.IsEmpty())
            {
                entity.Create();
                db.Insert(entity);
            }
            else
            {
                entity.Modify(keyValue);
                db.Update(entity);
            }
        }

        /// <summary>
        /// 接口保存消费者（同 SaveEntity）
        /// </summary>
        /// <param name="keyValue">消费者ID</param>
        /// <param name="entity">消费者</param>
        /// 保存会员（接口调用）
        /// </summary>
        public void WcfSaveEntity(string keyValue, ClientConsumerMainEntity entity)
        {
            // Shares SaveEntity's numbering and insert-or-update rule.
            SaveEntity(keyValue, entity);
        }
    }
}
