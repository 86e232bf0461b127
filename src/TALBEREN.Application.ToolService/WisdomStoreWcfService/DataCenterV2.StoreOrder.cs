/*
 * Exposes the V3 price-mechanism list through DataCenterV2 by creating a new DataCenterV3 per call
 * and returning its result unchanged.
 */
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenterV2
    {
        /// <summary>
        /// 客户启用的价格体系的全部价格机制
        /// </summary>
        public List<AllPriceMechanismList> GetAllPriceMechanismList(string customerId)
        {
            return new DataCenterV3().GetAllPriceMechanismList(customerId);
        }
    }
}
