using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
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
        public IEnumerable<FunctionalModule> GetFunctionByModuleId(List<string> moduleConfigIds)
        {
            return BaseRepository().FindList<FunctionalConfigEntity>(t => t.EnabledMark != 0 && moduleConfigIds.Contains(t.ModuleConfigId)).Select(t =>
            {
                var model = new FunctionalModule();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
