using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenterV2
    {
        /// <summary>
        /// 客户的价格机制明细：客户自己的配置在前，其余取公共配置（CustomerId 为空）
        /// </summary>
        public List<AllPriceMechanismModel> GetAllPriceMechanismDetails(string customerId)
        {
            var rows = new RepositoryFactory().BaseRepository("WisdomStore").FindList<PriceMechanismDetailEntity>(t => true).ToList();
            var own = rows.Where(t => t.CustomerId == customerId).ToList();
            var ownKeys = own.Select(t => t.PriceAddId + "|" + t.GoldTypeId).ToList();
            return own.Concat(rows.Where(t => t.CustomerId.IsEmpty() && !ownKeys.Contains(t.PriceAddId + "|" + t.GoldTypeId)))
                .Select(t =>
                {
                    var model = new AllPriceMechanismModel();
                    Learun.Util.Extensions.Mapper(t, ref model);
                    model.CostAccessoriesList = t.CostAccessoriesJson.IsEmpty() ? new List<PriceMechanismIntervalModel>() : t.CostAccessoriesJson.ToObject<List<PriceMechanismIntervalModel>>();
                    model.CostLaborList = t.CostLaborJson.IsEmpty() ? new List<PriceMechanismIntervalModel>() : t.CostLaborJson.ToObject<List<PriceMechanismIntervalModel>>();
                    model.CostRateList = t.CostRateJson.IsEmpty() ? new List<PriceMechanismIntervalModel>() : t.CostRateJson.ToObject<List<PriceMechanismIntervalModel>>();
                    return model;
                }).ToList();
        }

        /// <summary>
        /// 公共金料加价
        /// </summary>
        public List<CommonV2GoldTypePriceAddEntity> GetCommonV2GoldTypePriceAdd()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<CommonV2GoldTypePriceAddEntity>(t => true).ToList();
        }
    }
}
