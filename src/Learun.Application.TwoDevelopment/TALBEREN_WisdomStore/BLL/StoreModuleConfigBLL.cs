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
    /// 功能模块配置
    /// </summary>
    public partial class StoreModuleConfigBLL : WisdomStoreBLL<ModuleConfigEntity>
    {
        /// <summary>
        /// 按频道编号获取频道及其下的模块
        /// </summary>
        public Tuple<ModuleConfigEntity, List<ModuleModelData>> GetModuleListByCode(string moduleCode)
        {
            var all = BaseRepository().FindList<ModuleConfigEntity>(t => t.EnabledMark != 0).ToList();
            var channel = all.FirstOrDefault(t => t.ModuleCode == moduleCode && (t.ParentId == null || t.ParentId == "" || t.ParentId == "0"));
            var modules = channel == null ? new List<ModuleModelData>() : all.Where(t => t.ParentId == channel.ModuleConfigId).Select(t =>
            {
                var model = new ModuleModelData();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
            return Tuple.Create(channel, modules);
        }
    }
}
