using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 频道/模块配置
    /// </summary>
    public partial class StoreModuleConfigBLL : WisdomStoreBLL<ModuleConfigEntity>
    {
        /// <summary>
        /// 频道及其模块：频道为上级为 0 的行，模块为上级是该频道编码的有效行
        /// </summary>
        /// <param name="channelKey">频道编码</param>
        public Tuple<ModuleConfigEntity, List<ModuleModelData>> GetModuleListByCode(string channelKey)
        {
            var rows = BaseRepository().FindList<ModuleConfigEntity>(t => t.ModuleCode == channelKey || t.ParentId == channelKey).ToList();
            var channel = rows.FirstOrDefault(t => t.ModuleCode == channelKey && (t.ParentId.IsEmpty() || t.ParentId == "0"));
            var modules = rows.Where(t => t.ParentId == channelKey && t.EnabledMark != 0).Select(ToModel).ToList();
            return Tuple.Create(channel, modules);
        }

        /// <summary>
        /// 频道下的模块，queryJson：ModuleCodes（频道编码，逗号分隔）
        /// </summary>
        public IEnumerable<ModuleConfigEntity> GetWcfList(string queryJson)
        {
            List<string> codes = (queryJson.ToJObject()["ModuleCodes"]?.ToString() ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            return BaseRepository().FindList<ModuleConfigEntity>(t => codes.Contains(t.ParentId) && t.EnabledMark != 0).OrderBy(t => t.SortCode).ToList();
        }

        private static ModuleModelData ToModel(ModuleConfigEntity entity)
        {
            var model = new ModuleModelData();
            entity.Mapper(ref model);
            return model;
        }
    }
}
