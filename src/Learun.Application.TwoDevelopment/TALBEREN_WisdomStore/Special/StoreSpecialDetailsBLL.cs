using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题栏目的数据
    /// </summary>
    public partial class StoreSpecialDetailsBLL : WisdomStoreBLL<SpecialDetailsEntity>
    {
        /// <summary>
        /// 获取栏目的数据
        /// </summary>
        /// <param name="queryJson">EnabledMark（也作 status）、SpecialTypeId（逗号分隔，也作 specialTypeId、SpecialTypeIds、SpecialTypeIdList）、CategoryId、ChannelCode</param>
        public IEnumerable<SpecialDetailsEntity> GetWcfList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialDetailsEntity>(query, "EnabledMark", "CategoryId", "ChannelCode")
                .Equal(query, "status", "EnabledMark")
                .In(query, "SpecialTypeId", "SpecialTypeId")
                .In(query, "specialTypeId", "SpecialTypeId")
                .In(query, "SpecialTypeIds", "SpecialTypeId")
                .In(query, "SpecialTypeIdList", "SpecialTypeId")
                .And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression).OrderBy(t => t.SortCode).ToList();
        }
    }
}
