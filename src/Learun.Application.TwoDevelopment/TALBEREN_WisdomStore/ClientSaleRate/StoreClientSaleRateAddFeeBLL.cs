/*
 * Lists the fee rows of a price scheme as response models. It applies equality conditions from
 * queryJson, excludes deleted rows and adds an optional name substring. The rows are sorted by
 * SortCode and mapped into ResClientSaleRateAddFee.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户工费
    /// </summary>
    public class StoreClientSaleRateAddFeeBLL : StoreQueryBLL<ClientSaleRateAddFeeEntity>
    {
        /// <summary>
        /// 获取工费列表
        /// </summary>
        /// <param name="queryJson">SaleRateId、SaleRateAddFeeId、ProcessFeeName（包含）</param>
        public IEnumerable<ResClientSaleRateAddFee> GetResClientSaleRateAddFee(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<ClientSaleRateAddFeeEntity>(query, "SaleRateId", "SaleRateAddFeeId").And(t => t.DeleteMark != 1);
            string name = query.Value("ProcessFeeName");
            if (name.IsNotEmpty())
                expression = expression.And(t => t.ProcessFeeName != null && t.ProcessFeeName.Contains(name));
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResClientSaleRateAddFee();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
