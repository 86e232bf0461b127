using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 功能配置
    /// </summary>
    public partial class StoreFunctionalConfigBLL : WisdomStoreBLL<FunctionalConfigEntity>
    {
        /// <summary>
        /// 模块下的功能
        /// </summary>
        /// <param name="moduleConfigIds">模块ID</param>
        public IEnumerable<FunctionalModule> GetFunctionByModuleId(List<string> moduleConfigIds)
        {
            return ToModels(BaseRepository().FindList<FunctionalConfigEntity>(t => moduleConfigIds.Contains(t.ModuleConfigId)));
        }

        /// <summary>
        /// 频道下的功能，queryJson：ModuleCodes（频道编码，逗号分隔）
        /// </summary>
        public IEnumerable<FunctionalModule> GetWcfList(string queryJson)
        {
            List<string> codes = (queryJson.ToJObject()["ModuleCodes"]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            return ToModels(BaseRepository().FindList<FunctionalConfigEntity>(t => codes.Contains(t.ChannelKey)));
        }

        private static List<FunctionalModule> ToModels(IEnumerable<FunctionalConfigEntity> rows)
        {
            return rows.OrderBy(t => t.SortCode).Select(t =>
            {
                var model = new FunctionalModule();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }
    }
}
