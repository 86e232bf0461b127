/*
 * Manages salesperson shopping carts in the store database: it lists a user's active carts, saves
 * one or many, and soft-deletes carts by setting EnabledMark to 0. SaveEntity falls back to
 * SaveFormBatch when no cart has the given ID. SaveFormBatch chooses insert or update by
 * CartShopId, while lookups and deletes work by CartId.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店购物车（业务员购物车）
    /// </summary>
    public partial class ClientCartShopBLL : ClientCartShopIBLL
    {
        private static IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 购物车列表：加购人的有效购物车，可限定设备、会员与购物车ID
        /// </summary>
        public IEnumerable<CartShopEntity> GetCartList(string userId, string customerEmployeeId, List<string> cartIds, string uniqueId)
        {
            // Only the creator and enabled-flag conditions go to the repository. The device,
            // member and cart-ID filters run in memory afterwards, and an empty or null filter
            // imposes no restriction; results come newest first.
            return BaseRepository().FindList<CartShopEntity>(t => t.CreateUserId == userId && t.EnabledMark != 0).Where(t =>
                (customerEmployeeId.IsEmpty() || t.CustomerEmployeeId == customerEmployeeId)
                && (uniqueId.IsEmpty() || t.UniqueId == uniqueId)
                && (cartIds == null || cartIds.Count == 0 || cartIds.Contains(t.CartId)))
                .OrderByDescending(t => t.CreateDate).ToList();
        }

        /// <summary>
        /// 保存一条购物车（按购物车ID）
        /// </summary>
        public void SaveEntity(string keyValue, CartShopEntity entity)
        {
            var db = BaseRepository();
            // Finds the existing row by CartId, not by the primary key CartShopId.
            var old = db.FindList<CartShopEntity>(t => t.CartId == keyValue).FirstOrDefault();
            if (old == null)
            {
                SaveFormBatch(new List<CartShopEntity> { entity });
                return;
            }
            // Copying the old primary key makes the update land on the existing row.
            entity.CartShopId = old.CartShopId;
            entity.CartId = keyValue;
            db.Update(entity);
        }

        /// <summary>
        /// 批量保存购物车：已有的按主键修改，新的新增；返回购物车ID
        /// </summary>
        public List<string> SaveFormBatch(List<CartShopEntity> list)
        {
            var db = BaseRepository();
            var ids = new List<string>();
            foreach (var item in list)
            {
                // An item is updated only if it carries a CartShopId that is already stored;
                // otherwise it is inserted under a fresh key.
                if (item.CartShopId.IsNotEmpty() && db.FindEntity<CartShopEntity>((object)item.CartShopId) != null)
                {
                    db.Update(item);
                }
                else
                {
                    item.CartShopId = Guid.NewGuid().ToString();
                    // Example: an item whose CartShopId and CartId are both empty gets one new
                    // GUID for both, so its returned cart ID equals its primary key.
                    item.CartId = item.CartId.IsEmpty() ? item.CartShopId : item.CartId;
                    // Defaults apply only to values left null: enabled, and created now.
                    item.EnabledMark = item.EnabledMark ?? 1;
                    item.CreateDate = item.CreateDate ?? DateTime.Now;
                    db.Insert(item);
                }
                // One ID per item is returned in input order, updated items included.
                ids.Add(item.CartId);
            }
            return ids;
        }

        /// <summary>
        /// 删除购物车（设备、会员的购物车）
        /// </summary>
        public string EditWinCart(string customerEmployeeId, List<string> cartIds, string uniqueId)
        {
            var db = BaseRepository();
            // Only enabled carts among the given cart IDs are loaded; the device and member
            // filters then narrow them in memory.
            var carts = db.FindList<CartShopEntity>(t => cartIds.Contains(t.CartId) && t.EnabledMark != 0).Where(t =>
                (customerEmployeeId.IsEmpty() || t.CustomerEmployeeId == customerEmployeeId)
                && (uniqueId.IsEmpty() || t.UniqueId == uniqueId)).ToList();
            foreach (var cart in carts)
            {
                // Soft delete: the row stays, and GetCartList's EnabledMark filter hides it.
                cart.EnabledMark = 0;
                db.Update(cart);
            }
            // The message reports whether any cart matched.
            return carts.Count > 0 ? "删除成功" : "购物车商品不存在";
        }
    }
}
