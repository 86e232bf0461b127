/*
 * Saves client add-price mechanisms together with their batches and shop-search settings in one
 * transaction, and lists them as response models. For each EditAddPriceModel the steps run in
 * order: the add-price row, its batch upserts, its batch deletions, then its shop-search row. Each
 * row is inserted when its id is empty or not found and updated otherwise. A failure at any point
 * rolls back the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreClientAddPriceBLL
    /// </summary>
    public partial class StoreClientAddPriceBLL : StoreQueryBLL<ClientAddPriceEntity>
    {
            /// <summary>
        /// 客户加价机制列表（返回模型）
        /// </summary>
        public IEnumerable<ResClientAddPriceEntity> GetResAddPriceList(string queryJson, Pagination pagination = null)
        {
            // Maps the result of GetWcfPageList into ResClientAddPriceEntity models.
            return MapList<ResClientAddPriceEntity>(GetWcfPageList(queryJson, pagination));
        }

        /// <summary>
        /// 保存加价机制及其批次、搜索设置（一个事务）：主键为空的新增，有主键的修改，DelAddPriceBatchList 中的批次删除
        /// </summary>
        public void SaveAddPriceBatchModel(List<EditAddPriceModel> list)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // A null list commits an empty transaction.
                foreach (var item in list ?? new List<EditAddPriceModel>())
                {
                    var addPrice = item.AddPriceEntity;
                    if (addPrice != null)
                    {
                        // An empty id gets a new GUID and CreateDate. An id that is given but not
                        // found is inserted as is, with CreateDate left as sent. A found id is
                        // updated.
                        if (addPrice.ClientAddPriceId.IsEmpty())
                        {
                            addPrice.ClientAddPriceId = Guid.NewGuid().ToString();
                            addPrice.CreateDate = DateTime.Now;
                            db.Insert(addPrice);
                        }
                        else if (db.FindEntity<ClientAddPriceEntity>(addPrice.ClientAddPriceId) == null)
                        {
                            db.Insert(addPrice);
                        }
                        else
                        {
                            db.Update(addPrice);
                        }
                    }
                    foreach (var batch in item.AddPriceBatchList ?? new List<ClientAddPriceBatchEntity>())
                    {
                        // Batches are attached to the add-price row of the same item when there is
                        // one; otherwise they keep their own ClientAddPriceId.
                        batch.ClientAddPriceId = addPrice?.ClientAddPriceId ?? batch.ClientAddPriceId;
                        if (batch.ClientAddPriceBatchId.IsEmpty() || db.FindEntity<ClientAddPriceBatchEntity>(batch.ClientAddPriceBatchId) == null)
                        {
                            if (batch.ClientAddPriceBatchId.IsEmpty())
                            {
                                batch.ClientAddPriceBatchId = Guid.NewGuid().ToString();
                            }
                            db.Insert(batch);
                        }
                        else
                        {
                            db.Update(batch);
                        }
                    }
                    // Deletions run after the upserts, so a batch that is in both lists ends up
                    // deleted.
                    foreach (var batch in item.DelAddPriceBatchList ?? new List<ClientAddPriceBatchEntity>())
                    {
                        db.Delete<ClientAddPriceBatchEntity>((object)batch.ClientAddPriceBatchId);
                    }
                    var shopSearch = item.ShopSearchEntity;
                    if (shopSearch != null)
                    {
                        // 表的主键为 ShopSearchId，商城代码以 CustomerShopSearchId 称之：两者取同一值
                        shopSearch.PriceAddId = shopSearch.PriceAddId ?? addPrice?.PriceAddId;
                        // For example, an empty ShopSearchId with CustomerShopSearchId "x" becomes
                        // "x"; when both are empty, a new GUID is created and then copied into
                        // both.
                        shopSearch.ShopSearchId = shopSearch.ShopSearchId.IsNotEmpty() ? shopSearch.ShopSearchId : shopSearch.CustomerShopSearchId;
                        if (shopSearch.ShopSearchId.IsEmpty() || db.FindEntity<ClientShopSearchEntity>(shopSearch.ShopSearchId) == null)
                        {
                            if (shopSearch.ShopSearchId.IsEmpty())
                            {
                                shopSearch.ShopSearchId = Guid.NewGuid().ToString();
                            }
                            shopSearch.CustomerShopSearchId = shopSearch.ShopSearchId;
                            db.Insert(shopSearch);
                        }
                        else
                        {
                            shopSearch.CustomerShopSearchId = shopSearch.ShopSearchId;
                            db.Update(shopSearch);
                        }
                    }
                }
                // Commit runs only after every item has been written.
                db.Commit();
            }
            catch (Exception)
            {
                // Any exception rolls back all items and is rethrown to the caller.
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 保存加价机制及其批次
        /// </summary>
        public void SaveAddPriceBatch(List<EditAddPriceModel> list)
        {
            // Forwards to SaveAddPriceBatchModel, with the same transaction and rules.
            SaveAddPriceBatchModel(list);
        }
}
}
