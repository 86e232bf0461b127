using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 功能频道与模块配置
    /// </summary>
    public class StoreModuleConfigBLL
    {
        /// <summary>
        /// 按频道编码取频道及其下的有效模块
        /// </summary>
        public Tuple<ModuleConfigEntity, List<ModuleModelData>> GetModuleListByCode(string channelKey)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            var channel = db.FindList<ModuleConfigEntity>(t => t.ModuleCode == channelKey && t.ParentId.IsEmpty() && t.EnabledMark == 1 && t.DeleteMark != 1).FirstOrDefault();
            if (channel == null)
                return new Tuple<ModuleConfigEntity, List<ModuleModelData>>(null, null);
            var modules = db.FindList<ModuleConfigEntity>(t => t.ParentId == channel.ModuleConfigId && t.EnabledMark == 1 && t.DeleteMark != 1)
                .OrderBy(t => t.SortCode)
                .Select(t =>
                {
                    var model = new ModuleModelData();
                    t.Mapper(ref model);
                    return model;
                }).ToList();
            return new Tuple<ModuleConfigEntity, List<ModuleModelData>>(channel, modules);
        }
    }
}
