using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者
    /// </summary>
    public partial class ClientConsumerMainBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按条件获取消费者
        /// </summary>
        /// <param name="queryJson">查询参数：ConsumerMainId、OpenId、UnionId、CustomerId</param>
        public ClientConsumerMainEntity GetEntityByQuery(string queryJson)
        {
            return BaseRepository().FindList(QueryFilter.Build<ClientConsumerMainEntity>(queryJson, "ConsumerMainId", "OpenId", "UnionId", "CustomerId")).FirstOrDefault();
        }

        /// <summary>
        /// 保存消费者：主键为空时新增，否则修改
        /// </summary>
        /// <param name="keyValue">消费者ID</param>
        /// <param name="entity">消费者</param>
        public void SaveEntity(string keyValue, ClientConsumerMainEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                entity.ConsumerMainId = Guid.NewGuid().ToString();
                entity.CreateDate = DateTime.Now;
                BaseRepository().Insert(entity);
            }
            else
            {
                entity.ConsumerMainId = keyValue;
                entity.ModifyDate = DateTime.Now;
                BaseRepository().Update(entity);
            }
        }
    }
}
