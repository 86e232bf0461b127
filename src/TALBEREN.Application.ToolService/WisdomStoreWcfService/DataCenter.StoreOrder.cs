/*
 * Reads store payment methods, which are CustomerShopPayCategoryEntity rows, from the WisdomStore
 * repository. Each row is turned into a ResCustomerPayCategoryModel by the shared ToPayCategory
 * helper, so single and list lookups produce identical models. Both queries exclude soft-deleted
 * rows (DeleteMark 1). The list query also drops disabled rows (EnabledMark 0) and orders the rest
 * by SortCode before mapping.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenter
    {
        /// <summary>
        /// Used directly as a method group in the list query's Select, so any change to the mapping
        /// applies to both lookups at once.
        /// </summary>
        private static ResCustomerPayCategoryModel ToPayCategory(CustomerShopPayCategoryEntity entity)
        {
            var model = new ResCustomerPayCategoryModel();
            entity.Mapper(ref model);
            return model;
        }

        /// <summary>
        /// 门店店铺收款方式
        /// </summary>
        /// <param name="customerShopPayCategoryId">收款方式ID</param>
        public ResCustomerPayCategoryModel GetCustomerShopPayCategory(string customerShopPayCategoryId)
        {
            // FirstOrDefault yields null when no live row has this ID, and the method then returns
            // null instead of mapping.
            var entity = new RepositoryFactory().BaseRepository("WisdomStore").FindList<CustomerShopPayCategoryEntity>(t => t.CustomerShopPayCategoryId == customerShopPayCategoryId && t.DeleteMark != 1).FirstOrDefault();
            return entity == null ? null : ToPayCategory(entity);
        }

        /// <summary>
        /// 门店店铺的有效收款方式（按排序）
        /// </summary>
        /// <param name="customerId">门店客户ID</param>
        public List<ResCustomerPayCategoryModel> GetCustomerShopPayCategoryList(string customerId)
        {
            // Filtering happens in the FindList predicate. Ordering and mapping run on the
            // returned rows, so the list follows SortCode order.
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<CustomerShopPayCategoryEntity>(t => t.CustomerId == customerId && t.DeleteMark != 1 && t.EnabledMark != 0)
                .OrderBy(t => t.SortCode).Select(ToPayCategory).ToList();
        }
    }
}
