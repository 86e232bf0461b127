using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 频道详情的门店自定义设置
    /// </summary>
    public partial class StoreChannelDetailsExpandBLL
    {
        /// <summary>
        /// 获取设置
        /// </summary>
        /// <param name="queryJson">CustomerId、SpecialMainId</param>
        public IEnumerable<ChannelDetailsExpandEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<ChannelDetailsExpandEntity>(query, "CustomerId", "SpecialMainId").And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression);
        }
    }
}
