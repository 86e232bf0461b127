using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    public class StoreCustomerClerkBLL
    {
        /// <summary>
        /// 门店的有效顾问
        /// </summary>
        public IEnumerable<CustomerClerkEntity> GetList(string customerId)
        {
            return WisdomStoreRepository.Open().FindList<CustomerClerkEntity>(t => t.CustomerId == customerId && t.EnabledMark != 0).OrderBy(t => t.CreateDate).ToList();
        }
    }
}
