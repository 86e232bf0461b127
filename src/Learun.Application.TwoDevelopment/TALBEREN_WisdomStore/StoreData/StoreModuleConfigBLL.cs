using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreModuleConfig
    /// </summary>
    public class StoreModuleConfigBLL : StoreQueryBLL<ModuleConfigEntity>
    {
        /// <summary>
        /// 按编码取模块及其模块数据
        /// </summary>
        public Tuple<ModuleConfigEntity, List<ModuleModelData>> GetModuleListByCode(string moduleCode)
        {
            var module = GetList(new { ModuleCode = moduleCode }.ToJson()).FirstOrDefault();
            if (module == null)
            {
                return Tuple.Create<ModuleConfigEntity, List<ModuleModelData>>(null, null);
            }
            var data = BaseRepository().FindList<ModuleConfigEntity>(t => true).Where(t => t.ParentId == module.ModuleConfigId)
                .Select(t => new ModuleModelData { ModuleConfigId = t.ModuleConfigId, ModuleName = t.ModuleName, ModuleCode = t.ModuleCode }).ToList();
            return Tuple.Create(module, data);
        }
}
}
