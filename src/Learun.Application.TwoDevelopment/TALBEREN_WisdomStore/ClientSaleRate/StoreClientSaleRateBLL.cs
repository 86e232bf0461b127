using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户价格体系
    /// </summary>
    public class StoreClientSaleRateBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 按条件获取价格体系
        /// </summary>
        public IEnumerable<ClientSaleRateEntity> GetEntitysByField(Expression<Func<ClientSaleRateEntity, bool>> condition)
        {
            return BaseRepository().FindList(condition);
        }

        /// <summary>
        /// 获取价格体系列表
        /// </summary>
        /// <param name="queryJson">UserId、SaleRateId、StoreCustomerId、GoldTypeFeeId、CategoryId、SaleRateType、UnitGoldPriceMode</param>
        public IEnumerable<ResClientSaleRate> GetResClientSaleRate(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<ClientSaleRateEntity>(query, "SaleRateId", "StoreCustomerId", "GoldTypeFeeId", "CategoryId", "SaleRateType", "UnitGoldPriceMode");
            // 未指定门店时取本用户的
            if (query.Value("StoreCustomerId", "SaleRateId").IsEmpty())
                expression = expression.Equal(query, "UserId");
            expression = expression.And(t => t.DeleteMark != 1);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResClientSaleRate();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
