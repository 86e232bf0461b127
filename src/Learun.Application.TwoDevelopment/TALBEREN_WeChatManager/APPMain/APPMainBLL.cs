/*
 * Looks up one mini-program application in the WisdomStore database using any mix of optional
 * filters read from a query JSON string.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 小程序应用
    /// </summary>
    public partial class APPMainBLL : StoreQueryBLL<APPMainEntity>
    {
        /// <summary>
        /// Each call builds a new repository for the WisdomStore connection.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 按条件获取应用
        /// </summary>
        /// <param name="queryJson">查询参数（不区分大小写）：APPMainId、AppId、CustomerId、CategoryId、CategoryType、WeChatSource、Source、Enable</param>
        public APPMainEntity GetEntityByQuery(string queryJson)
        {
            var q = new QueryParam(queryJson);
            // FindList without a condition loads every application. The list is typed IEnumerable,
            // so the filters below run in memory on the loaded rows.
            IEnumerable<APPMainEntity> list = BaseRepository().FindList<APPMainEntity>();
            string appMainId = q.Get("APPMainId");
            // Each filter is added only when its key is present. A query with none of these keys
            // therefore returns the first of all applications.
            if (appMainId != null) list = list.Where(t => t.APPMainId == appMainId);
            string appId = q.Get("AppId");
            if (appId != null) list = list.Where(t => t.AppId == appId);
            string customerId = q.Get("CustomerId");
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            int? categoryId = q.GetInt("CategoryId");
            if (categoryId != null) list = list.Where(t => t.CategoryId == categoryId);
            int? categoryType = q.GetInt("CategoryType");
            if (categoryType != null) list = list.Where(t => t.CategoryType == categoryType);
            int? weChatSource = q.GetInt("WeChatSource");
            if (weChatSource != null) list = list.Where(t => t.WeChatSource == weChatSource);
            int? source = q.GetInt("Source");
            if (source != null) list = list.Where(t => t.Source == source);
            int? enable = q.GetInt("Enable");
            if (enable != null) list = list.Where(t => t.Enable == enable);
            // When several rows match, the first in repository order is returned; when none match,
            // the result is null.
            return list.FirstOrDefault();
        }
    }
}
