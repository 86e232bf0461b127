/*
 * Returns the entries of the given orders as service response models, copying each field one to
 * one.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单明细
    /// </summary>
    public class StoreClientOrderEntryBLL
    {
        /// <summary>
        /// 订单的明细
        /// </summary>
        public IEnumerable<ResOrderEntryModel> GetOrderEntryForOrderId(List<string> orderIds)
        {
            // All entries are loaded and filtered in memory; an empty orderIds list gives an empty
            // result.
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientOrderEntryEntity>().Where(t => orderIds.Contains(t.OrderId)).Select(t => new ResOrderEntryModel
            {
                OrderEntryId = t.OrderEntryId,
                OrderId = t.OrderId,
                GoodsId = t.GoodsId,
                Title = t.Title,
                Barcode = t.Barcode,
                Quantity = t.Quantity,
                GoldWeight = t.GoldWeight,
                SellPrice = t.SellPrice,
                GoodsJson = t.GoodsJson,
                Parameters = t.Parameters
            }).ToList();
        }
    }
}
