/*
 * Exposes the price mechanisms that DataCenterV2 returns when it is called with a null argument.
 */
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制帮助
    /// </summary>
    public static class PriceMechanismHelper
    {
        /// <summary>
        /// 系统推荐价格体系（排序最前）的全部价格机制
        /// </summary>
        public static List<AllPriceMechanismModel> AllPriceMechanismModels
        {
            // Each read builds a new DataCenterV2 and calls it again, so nothing is cached between
            // reads.
            get { return new DataCenterV2().GetAllPriceMechanismDetails(null); }
        }
    }
}
