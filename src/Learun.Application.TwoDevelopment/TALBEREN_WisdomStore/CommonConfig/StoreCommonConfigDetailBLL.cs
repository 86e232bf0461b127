using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 通用配置明细
    /// </summary>
    public partial class StoreCommonConfigDetailBLL : WisdomStoreBLL<CommonConfigDetailEntity>
    {
        /// <summary>
        /// 获取配置下指定编码的明细
        /// </summary>
        public CommonConfigDetailEntity GetEntity(string commonConfigId, string parameterCode)
        {
            return BaseRepository().FindList<CommonConfigDetailEntity>(t => (t.CommonConfigId == commonConfigId || t.ConfigCode == commonConfigId) && t.ParameterCode == parameterCode && t.DeleteMark != 1).FirstOrDefault();
        }

        /// <summary>
        /// 获取配置明细
        /// </summary>
        /// <param name="queryJson">配置ID（CommonConfigId，也作 ConfigId、ParamCode）、ParameterCode</param>
        public override IEnumerable<CommonConfigDetailEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string configId = query.Value("CommonConfigId", "ConfigId", "ParamCode", "ConfigCode");
            var expression = LinqExtensions.True<CommonConfigDetailEntity>()
                .Equal(query, "ParameterCode")
                .Equal(query, "CategoryId")
                .Equal(query, "EnCode")
                .And(t => t.DeleteMark != 1);
            // 配置按配置ID（CommonConfigId）或配置编码（ConfigCode）记
            if (configId.IsNotEmpty())
                expression = expression.And(t => t.CommonConfigId == configId || t.ConfigCode == configId);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
        }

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
