/*
 * Lists the product rows of one self-built activity in SortCode order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动商品
    /// </summary>
    public partial class StoreCustomSpecialProductBLL
    {
        /// <summary>
        /// 活动的商品
        /// </summary>
        /// <param name="queryJson">specialMainId/CustomerSpecialMainId</param>
        public IEnumerable<CustomSpecialProduct> GetSpecialProductList(string queryJson)
        {
            // The activity id is read under either key name. When neither gives a value it becomes
            // "-", and then only rows whose SpecialMainId equals "-" match.
            string specialMainId = QueryJson.Parse(queryJson).Text("specialMainId", "CustomerSpecialMainId") ?? "-";
            return WisdomStoreRepository.Open().FindList<CustomSpecialProduct>(t => t.SpecialMainId == specialMainId).OrderBy(t => t.SortCode).ToList();
        }
    }
}
