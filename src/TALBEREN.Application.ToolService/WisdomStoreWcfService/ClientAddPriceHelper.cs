/*
 * Builds a customer's markup mechanisms together with their batches. The customer ID comes from
 * the request passed in, or from the head given at construction when that request is null. Every
 * markup row for that customer is mapped to a ClientAddPriceModel, and the batch rows whose
 * ClientAddPriceId matches are mapped and attached to it.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 客户加价机制帮助
    /// </summary>
    public class ClientAddPriceHelper
    {
        private readonly RequestHead<ClientEntity> client;

        /// <summary>
        /// 初始化
        /// </summary>
        public ClientAddPriceHelper(RequestHead<ClientEntity> client)
        {
            this.client = client;
        }

        /// <summary>
        /// 客户的加价机制（带批次）
        /// </summary>
        public List<ClientAddPriceModel> GetClientAddPriceModels(RequestHead<ClientEntity> requestClient)
        {
            // A non-null request wins over the constructor's head. If both are null or carry no
            // Data, customerId is null and is sent as the CustomerId filter value.
            string customerId = (requestClient ?? client)?.Data?.CustomerId;
            // All batches are loaded once and matched to each markup row in memory, rather than
            // being queried per row.
            var batches = new StoreClientAddPriceBatchBLL().GetList(null).ToList();
            return new StoreClientAddPriceBLL().GetList(new { CustomerId = customerId }.ToJson()).Select(t =>
            {
                var model = new ClientAddPriceModel();
                CommonMethod.Mapper(t, ref model);
                model.AddPriceBatchList = batches.Where(b => b.ClientAddPriceId == t.ClientAddPriceId).Select(b =>
                {
                    var batch = new AddPriceBatchModel();
                    CommonMethod.Mapper(b, ref batch);
                    return batch;
                }).ToList();
                return model;
            }).ToList();
        }
    }
}
