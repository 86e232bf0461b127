using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 应用皮肤
    /// </summary>
    public partial class CommonAPPSkinBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 获取客户使用的皮肤
        /// </summary>
        /// <param name="queryJson">查询参数：CustomerId、StoreCustomerId</param>
        public IEnumerable<ResCommonAPPSkin> GetCustomerAPPSkin(string queryJson)
        {
            List<string> skinIds = BaseRepository().FindList(QueryFilter.Build<CommonAPPSkinLinkEntity>(queryJson, "CustomerId", "StoreCustomerId"))
                .Select(t => t.APPSkinId).Distinct().ToList();
            if (skinIds.Count == 0)
            {
                return new List<ResCommonAPPSkin>();
            }
            return ToRes(BaseRepository().FindList<CommonAPPSkinEntity>(t => skinIds.Contains(t.APPSkinId)));
        }

        /// <summary>
        /// 获取系统皮肤
        /// </summary>
        /// <param name="queryJson">查询参数：APPSkinId、IsDefault</param>
        /// <param name="pagination">分页（为空不分页）</param>
        public IEnumerable<ResCommonAPPSkin> GetSysAPPSkins(string queryJson, Pagination pagination)
        {
            var expression = QueryFilter.Build<CommonAPPSkinEntity>(queryJson, "APPSkinId", "IsDefault");
            return ToRes(pagination == null ? BaseRepository().FindList(expression) : BaseRepository().FindList(expression, pagination));
        }

        private static List<ResCommonAPPSkin> ToRes(IEnumerable<CommonAPPSkinEntity> list)
        {
            return list.Select(t =>
            {
                ResCommonAPPSkin res = new ResCommonAPPSkin();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
