/*
 * Reads account data for the account service from the WisdomStore database. It returns a
 * customer's shipping addresses, newest first, and enterprise real-name records. Each entity is
 * copied into its response model by Mapper.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心（账号服务用到的数据）
    /// </summary>
    public partial class DataCenter
    {
        /// <summary>
        /// 获取客户门店收货地址
        /// </summary>
        /// <param name="customerId">客户ID</param>
        /// <param name="categoryId">分类（1门店地址）</param>
        /// <param name="defaultMark">默认标识（1只取默认地址）</param>
        /// <param name="shippingAddressId">地址ID（为空取全部）</param>
        public IEnumerable<ResCustomerShippingAddress> GetCusShippingAddressList(string customerId, int categoryId, int defaultMark, string shippingAddressId)
        {
            // The four parameters are serialized to JSON. Only the four listed field names are
            // passed to QueryFilter.Build as the columns it may filter on.
            var list = new RepositoryFactory().BaseRepository("WisdomStore")
                .FindList(QueryFilter.Build<CustomerShippingAddressEntity>(new { CustomerId = customerId, CategoryId = categoryId, DefaultMark = defaultMark, ShippingAddressId = shippingAddressId }.ToJson(), "CustomerId", "CategoryId", "DefaultMark", "ShippingAddressId"));
            // Sorting by CreateDate descending puts the most recently added address first. The
            // list is materialized before it is returned.
            return list.OrderByDescending(t => t.CreateDate).Select(t =>
            {
                ResCustomerShippingAddress res = new ResCustomerShippingAddress();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 获取企业实名认证资料
        /// </summary>
        /// <param name="queryJson">查询参数：CustomerId、StoreMark、CompanyCardFlag</param>
        public IEnumerable<CustomerRealUserModel> GetRalUserList(string queryJson)
        {
            // queryJson is passed through unchanged, with CustomerId, StoreMark and
            // CompanyCardFlag named as the filterable fields. Results keep the repository's order,
            // since nothing here sorts them.
            var list = new RepositoryFactory().BaseRepository("WisdomStore")
                .FindList(QueryFilter.Build<CustomerRealUserEntity>(queryJson, "CustomerId", "StoreMark", "CompanyCardFlag"));
            return list.Select(t =>
            {
                CustomerRealUserModel res = new CustomerRealUserModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
