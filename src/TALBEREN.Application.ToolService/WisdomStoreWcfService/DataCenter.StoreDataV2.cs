using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenter
    {
        private readonly DataCenterV3 v3 = new DataCenterV3();

        /// <summary>
        /// 获取客户账号
        /// </summary>
        public ClientCustomerMainEntity GetAccountInfo(string customerId, string enCode = null)
        {
            return v3.GetAccountInfo(customerId, enCode);
        }

        /// <summary>
        /// 品类（V2）
        /// </summary>
        public List<CategoryModel> GetV2CategoryModelList()
        {
            return v3.GetV2CategoryModelList();
        }

        /// <summary>
        /// 品类
        /// </summary>
        public IEnumerable<CategoryModel> GetCategoryModelList()
        {
            return v3.GetCategoryModelList();
        }

        /// <summary>
        /// 分类
        /// </summary>
        public IEnumerable<ClassificationEntity> GetClassificationModelList()
        {
            return v3.GetClassificationModelList();
        }

        /// <summary>
        /// 按品类统计库存数
        /// </summary>
        public List<ProductStockNumsModel> GetProductCategoryList(StoreBaseEntity data)
        {
            return v3.GetProductCategoryList(data);
        }

        /// <summary>
        /// 按品类子项统计库存数
        /// </summary>
        public List<ProductStockNumsModel> GetProductCategoryItemList(StoreBaseEntity data)
        {
            return v3.GetProductCategoryItemList(data);
        }

        /// <summary>
        /// 按商品统计库存数
        /// </summary>
        public List<ProductStockNumsModel> GetProductStockNums(ProductSearch search, StoreBaseEntity config = null)
        {
            return v3.GetProductStockNums(search, config);
        }

        /// <summary>
        /// 带标签的商品库存数
        /// </summary>
        public int GetProductTagsStockNums(StoreBaseEntity data)
        {
            var nums = ProductData.StockNums();
            return ProductData.Products()
                .Where(p => (p.TagItemIds ?? "") != "" && (data?.MainStoneMark == null || data.MainStoneMark == 0 || p.MainStoneMark == data.MainStoneMark))
                .Sum(p => nums.TryGetValue(p.ProductId, out int n) ? n : 0);
        }

        /// <summary>
        /// 商城搜索配置
        /// </summary>
        public IEnumerable<ShopSearchSetting> GetShopSearchSetting(string queryJson)
        {
            return v3.GetShopSearchSetting(queryJson);
        }

        /// <summary>
        /// 系统通用商城搜索配置
        /// </summary>
        public IEnumerable<ShopSearchSetting> GetCommShopSearchSetting()
        {
            return v3.GetCommShopSearchSetting();
        }

        /// <summary>
        /// 首页推荐品类
        /// </summary>
        public List<IndexRecommendEntity> IndexRecommendCategory(string categoryKey)
        {
            return v3.IndexRecommendCategory(categoryKey);
        }
    }
}
