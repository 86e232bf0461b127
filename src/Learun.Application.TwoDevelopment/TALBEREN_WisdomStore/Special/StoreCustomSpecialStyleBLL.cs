using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自定义专栏样式
    /// </summary>
    public class StoreCustomSpecialStyleBLL
    {
        /// <summary>
        /// 获取专题的自定义样式
        /// </summary>
        /// <param name="queryJson">SpecialMainId（或 Id）</param>
        public IEnumerable<CustomSpecialStyleEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string id = query.Value("SpecialMainId", "Id");
            var expression = LinqExtensions.True<CustomSpecialStyleEntity>().And(t => t.DeleteMark != 1);
            if (id.IsNotEmpty())
                expression = expression.And(t => t.SpecialMainId == id);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }
    }
}
