using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店微信支付配置
    /// </summary>
    public class StoreWxPayinfoBLL
    {
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="queryJson">StoreCustomerId</param>
        public IEnumerable<WxPayinfoEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<WxPayinfoEntity>(query, "StoreCustomerId").And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }
    }
}
