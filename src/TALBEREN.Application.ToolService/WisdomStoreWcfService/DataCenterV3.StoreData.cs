using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenterV3
    {
        /// <summary>
        /// 门店客户
        /// </summary>
        public ClientCustomerMainEntity GetAccountInfo(string customerId, string enCode = null)
        {
            return new DataCenter().GetAccountInfo(customerId, enCode);
        }

        /// <summary>
        /// 产品列表（分页）
        /// </summary>
        public IEnumerable<ResProductList> GetProductList(Pagination pagination, ProductSearch search)
        {
            return new DataCenter().GetProductList(pagination, search);
        }
    }
}
