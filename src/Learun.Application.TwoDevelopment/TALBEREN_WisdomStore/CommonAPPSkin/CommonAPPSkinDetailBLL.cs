using Learun.DataBase.Repository;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 皮肤明细
    /// </summary>
    public partial class CommonAPPSkinDetailBLL
    {
        /// <summary>
        /// 获取皮肤明细
        /// </summary>
        /// <param name="pagination">分页（为空不分页）</param>
        /// <param name="queryJson">查询参数：APPSkinId、APPSkinDetailId、ScenesIds（逗号分隔）</param>
        public IEnumerable<ResCommonAPPSkinDetail> GetResAPPSkins(Pagination pagination, string queryJson)
        {
            var expression = QueryFilter.Build<CommonAPPSkinDetailEntity>(queryJson, "APPSkinId", "APPSkinDetailId");
            JObject queryParam = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string scenesIds = queryParam["ScenesIds"]?.ToString();
            if (scenesIds.IsNotEmpty())
            {
                List<string> ids = scenesIds.Split(',').ToList();
                expression = expression.And(t => ids.Contains(t.ScenesId));
            }
            IRepository db = new RepositoryFactory().BaseRepository("WisdomStore");
            var list = pagination == null ? db.FindList(expression) : db.FindList(expression, pagination);
            return list.Select(t =>
            {
                ResCommonAPPSkinDetail res = new ResCommonAPPSkinDetail();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
