using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题栏目
    /// </summary>
    public class StoreSpecialTypeBLL
    {
        /// <summary>
        /// 获取栏目列表
        /// </summary>
        /// <param name="queryJson">EnabledMark、SpecialMainId、CategoryId、ChannelCode</param>
        public IEnumerable<ResSpecialTypeModel> GetWcfList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialTypeEntity>(query, "EnabledMark", "SpecialMainId", "CategoryId", "ChannelCode")
                .And(t => t.DeleteMark != 1);
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList(expression).OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResSpecialTypeModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
