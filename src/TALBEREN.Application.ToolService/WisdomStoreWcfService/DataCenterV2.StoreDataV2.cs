/*
 * Builds detailed price-mechanism lists for a customer's active price system and lists the system
 * gold-type settings of price-add categories. GetAllPriceMechanismDetails resolves the active save
 * ID through PriceMechanismCenter.GetMode, then loads that save's gold rows with their fee rows
 * attached. Each row's fees are split into three interval lists by Intervals. The gold-type
 * settings come straight from ProductData.Db(), ordered by SortCode.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util.Common;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenterV2
    {
        /// <summary>
        /// 客户启用的价格体系的全部价格机制（带工费区间：1精品工费 2件工费倍率 3售价倍率）
        /// </summary>
        public List<AllPriceMechanismModel> GetAllPriceMechanismDetails(string customerId)
        {
            var center = new PriceMechanismCenter();
            // GetMode is called with caching off. It falls back to the first system save when the
            // customer has none set, so saveId is null only when no system save exists.
            var saveId = center.GetMode(customerId, false)?.ShopGoldPriceV2SetId;
            return center.GetAllAddPriceGolds(saveId).Select(t =>
            {
                var model = new AllPriceMechanismModel();
                CommonMethod.Mapper(t, ref model);
                model.CostLaborList = Intervals(t, 1);
                model.CostRateList = Intervals(t, 2);
                model.CostAccessoriesList = Intervals(t, 3);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 系统加价品类的成色设置
        /// </summary>
        public List<CommonV2GoldTypePriceAddEntity> GetCommonV2GoldTypePriceAdd()
        {
            return ProductData.Db().FindList<CommonV2GoldTypePriceAddEntity>().OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// A null AddPriceFees is treated as empty, so a gold row without fees gives three empty
        /// lists rather than an exception. Fee order from the input is kept.
        /// </summary>
        private static List<PriceMechanismIntervalModel> Intervals(ClientV2AddPriceGoldsEntity gold, int feeCategoryId)
        {
            return (gold.AddPriceFees ?? new List<ClientAddPriceFeesEntity>()).Where(f => f.FeeCategoryId == feeCategoryId).Select(f =>
            {
                var model = new PriceMechanismIntervalModel();
                CommonMethod.Mapper(f, ref model);
                return model;
            }).ToList();
        }
    }
}
