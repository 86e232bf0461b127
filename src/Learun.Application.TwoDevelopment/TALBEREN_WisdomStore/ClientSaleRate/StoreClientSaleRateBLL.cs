using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店零售金加价
    /// </summary>
    public class StoreClientSaleRateBLL : WisdomStoreBLL<ClientSaleRateEntity>
    {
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
                    fee.SaleRateId = entity.SaleRateId;
                    if (fee.SaleRateAddFeeId.IsNotEmpty() && db.FindEntity<ClientSaleRateAddFeeEntity>(fee.SaleRateAddFeeId) != null)
                    {
                        db.Update(fee);
                    }
                    else
                    {
                        fee.SaleRateAddFeeId = Guid.NewGuid().ToString();
                        db.Insert(fee);
                    }
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
