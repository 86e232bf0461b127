using Learun.DataBase.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 智慧门店表的通用查询（按 queryJson 逐字段过滤、按主键取实体、按条件取列表）
    /// </summary>
    public abstract class WisdomStoreBLL<T> where T : class, new()
    {
        /// <summary>
        /// 智慧门店数据库
        /// </summary>
        protected IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 列表（queryJson 逐字段过滤）
        /// </summary>
        public virtual IEnumerable<T> GetList(string queryJson)
        {
            return BaseRepository().FindList<T>().Filter(queryJson).ToList();
        }

        /// <summary>
        /// 按主键取实体
        /// </summary>
        public T GetEntity(string keyValue)
        {
            return BaseRepository().FindEntity<T>(keyValue);
        }

        /// <summary>
        /// 按条件取列表
        /// </summary>
        public IEnumerable<T> GetEntitysByField(Expression<Func<T, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }
    }
}
