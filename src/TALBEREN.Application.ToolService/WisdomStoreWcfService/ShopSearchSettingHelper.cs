/*
 * Fetches a customer's shop search settings from the data center, using the request passed to the
 * call or, if that is null, the request given at construction.
 */
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 商城搜索配置帮助
    /// </summary>
    public class ShopSearchSettingHelper
    {
        private readonly RequestHead<ClientEntity> client;

        /// <summary>
        /// 初始化
        /// </summary>
        public ShopSearchSettingHelper(RequestHead<ClientEntity> client)
        {
            this.client = client;
        }

        /// <summary>
        /// 客户的商城搜索配置
        /// </summary>
        public List<ShopSearchSetting> GetShopSearchSetting(RequestHead<ClientEntity> requestClient)
        {
            // Yields a null customerId, not an exception, when the chosen request head or its Data
            // is null.
            string customerId = (requestClient ?? client)?.Data?.CustomerId;
            // The customer filter goes to the data center as a JSON string built from an anonymous
            // object.
            return new DataCenterV3().GetShopSearchSetting(new { CustomerId = customerId }.ToJson()).ToList();
        }
    }
}
