/*
 * Manages self-built activities and their product lists. Queries read activities with optional
 * filters and map them to models with formatted dates. SaveEntity writes an activity and replaces
 * its product rows inside one InTrans call. DeleteEntity removes product and style rows before the
 * activity itself.
 */
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动
    /// </summary>
    public class StoreCustomSpecialMainBLL
    {
        /// <summary>
        /// 获取自建活动
        /// </summary>
        public CustomSpecialMainEntity GetEntity(string keyValue)
        {
            // An empty key returns null without opening the repository.
            return keyValue.IsEmpty() ? null : WisdomStoreRepository.Open().FindEntity<CustomSpecialMainEntity>(keyValue);
        }

        /// <summary>
        /// 查询自建活动
        /// </summary>
        /// <param name="queryJson">customerId、specialMainId、style、mainStoneMark、ChannelCode</param>
        public IEnumerable<CustomSpecialMainEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string customerId = query.Text("customerId");
            string specialMainId = query.Text("specialMainId");
            int? style = query.Int("style");
            int? mainStoneMark = query.Int("mainStoneMark");
            string channelCode = query.Text("ChannelCode");
            // Each null parameter turns its condition off. Results sort by SortCode ascending,
            // newest first within equal codes.
            return WisdomStoreRepository.Open().FindList<CustomSpecialMainEntity>(t =>
                (customerId == null || t.CustomerId == customerId)
                && (specialMainId == null || t.SpecialMainId == specialMainId)
                && (style == null || t.Style == style)
                && (mainStoneMark == null || t.MainStoneMark == mainStoneMark)
                && (channelCode == null || t.ChannelCode == channelCode)).OrderBy(t => t.SortCode).ThenByDescending(t => t.CreateDate).ToList();
        }

        /// <summary>
        /// 自建活动列表
        /// </summary>
        public IEnumerable<CustomActivityModel> GetCustomActivityList(string queryJson)
        {
            return GetList(queryJson).Select(ToModel).ToList();
        }

        /// <summary>
        /// 自建活动详情
        /// </summary>
        public CustomActivityModel GetCustomActivityModel(string queryJson)
        {
            // Returns the first match in GetList order, or null when nothing matches.
            return GetList(queryJson).Select(ToModel).FirstOrDefault();
        }

        /// <summary>
        /// 保存自建活动及其商品（主键为空新增），返回活动ID
        /// </summary>
        public string SaveEntity(string keyValue, ReqCrCustomActivity data)
        {
            var entity = new CustomSpecialMainEntity();
            data.Mapper(ref entity);
            // The dates are set from the request after Mapper runs, so they override anything
            // Mapper copied.
            entity.StartDate = data.StartDate.ToDateOrNull();
            entity.EndDate = data.EndDate.ToDateOrNull();
            WisdomStoreRepository.InTrans(db =>
            {
                if (keyValue.IsEmpty())
                {
                    entity.SpecialMainId = Guid.NewGuid().ToString();
                    // A new activity starts enabled, with a fresh id and creation time.
                    entity.EnabledMark = 1;
                    entity.CreateDate = DateTime.Now;
                    db.Insert(entity);
                }
                else
                {
                    entity.SpecialMainId = keyValue;
                    entity.ModifyDate = DateTime.Now;
                    db.Update(entity);
                    // On edit every product row of the activity is deleted and the list is
                    // inserted again, so Products replaces the old list rather than adding to it.
                    db.Delete<CustomSpecialProduct>(t => t.SpecialMainId == keyValue);
                }
                // SortCode follows the order of data.Products starting at 1, so ["p1","p2"] gives
                // 1 and 2. A null list leaves the activity with no products.
                int sort = 1;
                foreach (string productId in data.Products ?? new List<string>())
                {
                    db.Insert(new CustomSpecialProduct { SpecialProductId = Guid.NewGuid().ToString(), SpecialMainId = entity.SpecialMainId, DataId = productId, SortCode = sort++ });
                }
            });
            // Returns the new id on insert and keyValue on edit.
            return entity.SpecialMainId;
        }

        /// <summary>
        /// 删除自建活动及其商品、样式
        /// </summary>
        public void DeleteEntity(string keyValue)
        {
            WisdomStoreRepository.InTrans(db =>
            {
                // Child rows go first, then the activity row, all in the same InTrans call.
                db.Delete<CustomSpecialProduct>(t => t.SpecialMainId == keyValue);
                db.Delete<CustomSpecialStyleEntity>(t => t.SpecialMainId == keyValue);
                db.Delete<CustomSpecialMainEntity>(keyValue);
            });
        }

        private static CustomActivityModel ToModel(CustomSpecialMainEntity entity)
        {
            var model = new CustomActivityModel();
            entity.Mapper(ref model);
            // A null date stays null instead of being formatted.
            model.StartDate = entity.StartDate?.ToString("yyyy-MM-dd HH:mm:ss");
            model.EndDate = entity.EndDate?.ToString("yyyy-MM-dd HH:mm:ss");
            return model;
        }
    }
}
