using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 模块下的功能配置
    /// </summary>
    public class StoreFunctionalConfigBLL
    {
        /// <summary>
        /// 取模块下的功能（未删除的）
        /// </summary>
        public IEnumerable<FunctionalModule> GetFunctionByModuleId(List<string> moduleConfigIds)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName)
                .FindList<FunctionalConfigEntity>(t => moduleConfigIds.Contains(t.ModuleConfigId) && t.DeleteMark != 1)
                .OrderBy(t => t.SortCode)
                .Select(t =>
                {
                    var model = new FunctionalModule();
                    t.Mapper(ref model);
                    return model;
                }).ToList();
        }
    }
}
