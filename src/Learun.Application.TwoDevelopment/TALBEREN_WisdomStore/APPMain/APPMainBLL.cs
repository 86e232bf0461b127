using Learun.DataBase.Repository;
using Learun.Util;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序主体
    /// </summary>
    public class APPMainBLL
    {
        /// <summary>
        /// 按条件获取主体
        /// </summary>
        /// <param name="queryJson">AppId、APPMainId、CustomerId、WeChatSource、Source、Enable</param>
        public APPMainEntity GetEntityByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<APPMainEntity>(query, "AppId", "APPMainId", "CustomerId", "WeChatSource", "Source", "Enable").And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression).FirstOrDefault();
        }
    }
}
