/*
 * Builds the home-page product groups. It checks the caller and loads the classification list. It
 * takes the group named "品类", narrowed to one CategoryId if the request asks, and for each
 * category fetches a page of its newest products. Categories whose fetch fails or returns nothing
 * are dropped, and the rest are ordered by the category's Sort. The verified client is stored on
 * the instance and passed to every ZJDataInfo call and to TjCommon.GetUser.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        /// <summary>
        /// 获取产品种属：首页品类（金特色、金料等）中每个有产品的一组（或只取请求中的品类），带其最新产品
        /// </summary>
        /// <param name="data">CategoryId：只取该品类；Rows：每组产品数（默认 6）</param>
        /// <returns></returns>
        public ResEntity<List<ResInlayProductGenusModel>> GetGeneralIndexGenusList(ReqInlayCategory data)
        {
            var res = new ResEntity<List<ResInlayProductGenusModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // A null request means no category filter and the default page size of 6. It also
                // keeps data non-null for the error message in the catch block.
                if (data == null)
                {
                    data = new ReqInlayCategory();
                }
                var user = TjCommon.GetUser(client);
                var categoryResult = new ZJDataInfo(client).GetClassificationList(new StoreBaseEntity(), client);
                if (categoryResult.Code != EnumCode.Success)
                {
                    res.Code = categoryResult.Code;
                    res.Msg = categoryResult.Msg;
                    return res;
                }
                // If there is no group named "品类", or its CategoryData is null, the list is empty
                // and the call succeeds with no groups.
                var categoryData = categoryResult.Data.Where(t => t.CategoryName == "品类").FirstOrDefault()?.CategoryData ?? new List<ResCategoryData>();
                if (data.CategoryId.IsNotEmpty())
                {
                    categoryData = categoryData.Where(t => t.CategoryId == data.CategoryId).ToList();
                }
                // For example, Rows 0 or -3 gives 6, and Rows 10 gives 10.
                int rows = data.Rows > 0 ? data.Rows : 6;
                var genusList = new List<ResInlayProductGenusModel>();
                // There is one product-list call per category, made one after another.
                foreach (var category in categoryData)
                {
                    // 按品类的搜索字段（CategoryId、ClassificationId、GoldTypeItemId、TagItemId）取其产品
                    var search = new Newtonsoft.Json.Linq.JObject
                    {
                        ["Platform"] = 1,
                        [category.SearchCategoryKey.IsEmpty() ? "CategoryId" : category.SearchCategoryKey] = new Newtonsoft.Json.Linq.JArray(category.CategoryId)
                    };
                    var products = new ZJDataInfo(client).ProductList(new ReqProductList
                    {
                        UserId = user.UserId,
                        ProductSearch = search.ToObject<ProductSearch>(),
                        Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination { Page = 1, Rows = rows, Sidx = "CreateDate", Sord = "Desc" }
                    }, client);
                    // ProductNums holds the total match count, while ProductList holds at most
                    // rows items. The list is converted by a JSON round trip.
                    if (products.Code == EnumCode.Success && products.Data.IsNotEmptyList())
                    {
                        genusList.Add(new ResInlayProductGenusModel
                        {
                            GenusName = category.CategoryName,
                            SearchCategoryKey = category.SearchCategoryKey.IsEmpty() ? "CategoryId" : category.SearchCategoryKey,
                            SearchIds = new List<string> { category.CategoryId },
                            CategoryList = new List<ResCategoryData> { category },
                            SortCode = category.Sort,
                            ProductNums = products.RecordCount,
                            ProductList = products.Data.Select(t => t.ToJson().ToObject<ResInlayProductList>()).ToList()
                        });
                    }
                }
                // The sort is stable, so categories with the same Sort keep their classification
                // order.
                res.Data = genusList.OrderBy(t => t.SortCode).ToList();
                res.RecordCount = res.Data.Count;
                res.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
    }
}
