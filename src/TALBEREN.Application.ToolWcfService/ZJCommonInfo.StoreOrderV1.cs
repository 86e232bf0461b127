/*
 * Exposes the customer price-rate lookup on ZJCommonInfo by delegating it to ZJDataInfo.
 */
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 客户加价率（同 ZJDataInfo.GetCustomerPriceRate）
        /// </summary>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity data, List<ResGetGoldPrice> winGoldPrices, RequestHead<ClientEntity> Client = null)
        {
            // A new ZJDataInfo is built from the optional Client on every call. The same Client,
            // which may be null, is then passed again to the lookup itself.
            return new ZJDataInfo(Client).GetCustomerPriceRate(data, winGoldPrices, Client);
        }
    }
}
