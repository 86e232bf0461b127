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
    public class StoreCommonConfigDetailBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取配置下指定编码的明细
        /// </summary>
        public CommonConfigDetailEntity GetEntity(string commonConfigId, string parameterCode)
        {
            return BaseRepository().FindList<CommonConfigDetailEntity>(t => t.CommonConfigId == commonConfigId && t.ParameterCode == parameterCode && t.DeleteMark != 1).FirstOrDefault();
        }

        /// <summary>
        /// 获取配置明细
        /// </summary>
        /// <param name="queryJson">配置ID（CommonConfigId，也作 ConfigId、ParamCode）、ParameterCode</param>
        public IEnumerable<CommonConfigDetailEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string configId = query.Value("CommonConfigId", "ConfigId", "ParamCode", "ConfigCode");
            var expression = LinqExtensions.True<CommonConfigDetailEntity>()
                .Equal(query, "ParameterCode")
                .And(t => t.DeleteMark != 1);
            if (configId.IsNotEmpty())
                expression = expression.And(t => t.CommonConfigId == configId);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
        }
    
        /// <summary>
        /// 获取配置明细
        /// </summary>
        /// <param name="queryJson">ConfigCode（配置ID）</param>
        public IEnumerable<ResConfigDetailModel> GetWcfList(string queryJson)
        {
            return GetList(queryJson).Select(t =>
            {
                var res = new ResConfigDetailModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
