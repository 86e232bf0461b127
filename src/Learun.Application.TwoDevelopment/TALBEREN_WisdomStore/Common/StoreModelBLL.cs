using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 查询结果为返回模型的商城数据（T 为表实体，TRes 为返回模型）
    /// </summary>
    public class StoreModelBLL<T, TRes> : StoreQueryBLL<T> where T : class, new() where TRes : new()
    {
        /// <summary>
        /// 按 queryJson 取列表（返回模型）
        /// </summary>
        public new IEnumerable<TRes> GetEntitiesByQuery(string queryJson)
        {
            return MapList<TRes>(GetList(queryJson));
        }

        /// <summary>
        /// 按 queryJson 取分页列表（返回模型）
        /// </summary>
        public IEnumerable<TRes> GetEntitiesByQuery(string queryJson, Pagination pagination)
        {
            return MapList<TRes>(GetWcfPageList(queryJson, pagination));
        }

        /// <summary>
        /// 按 queryJson 取列表（返回模型）
        /// </summary>
        public new IEnumerable<TRes> GetWcfList(string queryJson)
        {
            return MapList<TRes>(GetList(queryJson));
        }

        /// <summary>
        /// 按 queryJson 取分页列表（返回模型）
        /// </summary>
        public new IEnumerable<TRes> GetWcfList(string queryJson, Pagination pagination)
        {
            return MapList<TRes>(GetWcfPageList(queryJson, pagination));
        }
    }
}
