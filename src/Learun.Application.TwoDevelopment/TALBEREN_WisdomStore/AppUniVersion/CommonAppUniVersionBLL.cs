using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// UniAPP版本维护
    /// </summary>
    public class CommonAppUniVersionBLL
    {
        /// <summary>
        /// 获取版本
        /// </summary>
        /// <param name="pagination">分页</param>
        /// <param name="queryJson">AppVersionCode、EnabledMark</param>
        public IEnumerable<AppUniVersionEntity> GetPageList(Pagination pagination, string queryJson)
        {
            var expression = QueryJson.Where<AppUniVersionEntity>(QueryJson.Parse(queryJson), "AppVersionCode", "EnabledMark").And(t => t.DeleteMark != 1);
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            return pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
        }
    }
}
