using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 消费者
    /// </summary>
    public class ClientConsumerMainBLL : WisdomStoreBLL<ClientConsumerMainEntity>
    {
        /// <summary>
        /// 按条件取一个消费者
        /// </summary>
        public ClientConsumerMainEntity GetEntityByQuery(string queryJson)
        {
            return GetList(queryJson).FirstOrDefault();
        }

        /// <summary>
        /// 保存：主键为空时新增
        /// </summary>
        public void SaveEntity(string keyValue, ClientConsumerMainEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                entity.ConsumerMainId = entity.ConsumerMainId.IsEmpty() ? Guid.NewGuid().ToString() : entity.ConsumerMainId;
                BaseRepository().Insert(entity);
            }
            else
            {
                entity.ConsumerMainId = keyValue;
                BaseRepository().Update(entity);
            }
        }

        /// <summary>
        /// 接口保存
        /// </summary>
        public void WcfSaveEntity(string keyValue, ClientConsumerMainEntity entity)
        {
            SaveEntity(keyValue, entity);
        }
    }
}
