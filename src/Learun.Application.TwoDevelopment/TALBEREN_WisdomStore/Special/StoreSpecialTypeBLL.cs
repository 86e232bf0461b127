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
    public partial class StoreSpecialTypeBLL : WisdomStoreBLL<SpecialTypeEntity>
    {
        /// <summary>
        /// 获取栏目列表
        /// </summary>
        /// <param name="queryJson">EnabledMark（也作 status）、SpecialMainId（也作 parentId）、CategoryId、ChannelCode</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResSpecialTypeModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<SpecialTypeEntity>(query, "EnabledMark", "SpecialMainId", "CategoryId", "ChannelCode")
                .Equal(query, "status", "EnabledMark")
                .Equal(query, "parentId", "SpecialMainId")
                .And(t => t.DeleteMark != 1);
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            return list.OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResSpecialTypeModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
