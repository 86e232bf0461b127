using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 公共配置明细
    /// </summary>
    public partial class StoreCommonConfigDetailBLL : WisdomStoreBLL<CommonConfigDetailEntity>
    {
        /// <summary>
        /// 配置项：配置ID与参数键
        /// </summary>
        public CommonConfigDetailEntity GetEntity(string configId, string paramKey)
        {
            return BaseRepository().FindList<CommonConfigDetailEntity>(t => t.ConfigId == configId && t.ParamKey == paramKey).FirstOrDefault();
        }

        /// <summary>
        /// 公共配置明细
        /// </summary>
        public new IEnumerable<ResConfigDetailModel> GetWcfList(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResConfigDetailModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
