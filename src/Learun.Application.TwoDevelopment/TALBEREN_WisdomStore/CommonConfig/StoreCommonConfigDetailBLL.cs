using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 通用配置项
    /// </summary>
    public partial class StoreCommonConfigDetailBLL : WisdomStoreBLL<CommonConfigDetailEntity>
    {
        /// <summary>
        /// 有效的配置项，queryJson：CategoryId、EnCode、ConfigCode（逐字段相等）、Prefix（配置编码前缀）
        /// </summary>
        public IEnumerable<ResConfigDetailModel> GetWcfList(string queryJson)
        {
            var query = queryJson.ToJObject();
            string prefix = query["Prefix"]?.ToString();
            query.Remove("Prefix");
            return GetList(query.ToString()).Where(t => t.EnabledMark != 0 && (prefix.IsEmpty() || (t.ConfigCode ?? "").StartsWith(prefix)))
                .OrderBy(t => t.SortCode)
                .Select(t =>
                {
                    var model = new ResConfigDetailModel();
                    t.Mapper(ref model);
                    return model;
                }).ToList();
        }
    }
}
