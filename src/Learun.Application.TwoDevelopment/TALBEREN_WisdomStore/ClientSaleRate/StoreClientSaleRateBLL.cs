/*
 * Reads price schemes and saves one scheme together with its fee segments. The query builds
 * equality conditions from queryJson, adds the user limit when no store or scheme id is given, and
 * maps the non-deleted rows into response models sorted by SortCode. The save writes the scheme
 * and all its segments in one transaction.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户价格体系
    /// </summary>
    public class StoreClientSaleRateBLL : StoreQueryBLL<ClientSaleRateEntity>
    {
        /// <summary>
        /// 获取价格体系列表
        /// </summary>
        /// <param name="queryJson">UserId、SaleRateId、StoreCustomerId、GoldTypeFeeId、CategoryId、SaleRateType、UnitGoldPriceMode</param>
        public IEnumerable<ResClientSaleRate> GetResClientSaleRate(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = QueryJson.Where<ClientSaleRateEntity>(query, "SaleRateId", "StoreCustomerId", "GoldTypeFeeId", "CategoryId", "SaleRateType", "UnitGoldPriceMode");
            // 未指定门店时取本用户的
            if (query.Value("StoreCustomerId", "SaleRateId").IsEmpty())
                expression = expression.Equal(query, "UserId");
            expression = expression.And(t => t.DeleteMark != 1);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResClientSaleRate();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }

        /// <summary>
        /// 保存加价（主键已存在时修改，否则新增）及其分段工费（分段工费按主键新增或修改）
        /// </summary>
        /// <param name="entity">加价</param>
        /// <param name="addFees">分段工费</param>
        public void SaveSaleRateModel(ClientSaleRateEntity entity, List<ClientSaleRateAddFeeEntity> addFees)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                // Upsert: an existing key is updated. A missing or unknown key is inserted,
                // keeping a caller-given id and generating a Guid only when it is empty.
                if (entity.SaleRateId.IsNotEmpty() && db.FindEntity<ClientSaleRateEntity>(entity.SaleRateId) != null)
                {
                    db.Update(entity);
                }
                else
                {
                    entity.SaleRateId = entity.SaleRateId.IsEmpty() ? Guid.NewGuid().ToString() : entity.SaleRateId;
                    db.Insert(entity);
                }
                foreach (var fee in addFees ?? new List<ClientSaleRateAddFeeEntity>())
                {
                    // Every segment is re-pointed to the saved scheme, so the segments of a new
                    // scheme receive its generated key.
                    fee.SaleRateId = entity.SaleRateId;
                    if (fee.SaleRateAddFeeId.IsNotEmpty() && db.FindEntity<ClientSaleRateAddFeeEntity>(fee.SaleRateAddFeeId) != null)
                    {
                        db.Update(fee);
                    }
                    else
                    {
                        // Unlike the scheme, a segment whose id is not found always gets a fresh
                        // Guid, so a caller-given id that is not stored is replaced.
                        fee.SaleRateAddFeeId = Guid.NewGuid().ToString();
                        db.Insert(fee);
                    }
                }
                db.Commit();
            }
            catch (Exception)
            {
                // Rolls back the scheme and any segments written so far, then rethrows.
                db.Rollback();
                throw;
            }
        }
    }
}
