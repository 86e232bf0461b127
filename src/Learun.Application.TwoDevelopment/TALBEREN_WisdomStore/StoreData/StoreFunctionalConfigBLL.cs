using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreFunctionalConfig
    /// </summary>
    public class StoreFunctionalConfigBLL : StoreQueryBLL<FunctionalConfigEntity>
    {
        /// <summary>
        /// 模块下的功能
        /// </summary>
        public IEnumerable<FunctionalModule> GetFunctionByModuleId(List<string> moduleConfigIds)
        {
            var ids = moduleConfigIds ?? new List<string>();
            return MapList<FunctionalModule>(BaseRepository().FindList<FunctionalConfigEntity>(t => true).Where(t => ids.Contains(t.ModuleConfigId)));
        }
}
}
