/*
 * Serves the store's mini-program product operations: category footprints that have listed
 * products, adding and removing a user's collected products, listing collected products, and
 * product search by picture or by code. Each operation starts by verifying the caller through
 * VerificationHelp, storing the result in the shared client field and returning that error at once
 * if its Code is not 成功. Product listings are delegated to ZJDataInfoV2.ProductList with a
 * ReqProductList built from a ProductSearch and a Pagination. Collection edits go through
 * StoreCustomerCollectionBLL and then drop the user's cached collection entry. Most operations
 * turn exceptions into an error response carrying the serialized request, and several record
 * elapsed time in Costtime.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {

        /// <summary>
        /// 获取品类足迹列表
        /// </summary> 
        public ResEntity<List<ResProductTopsModel>> GetProductTopsModelList(ReqProductTopsModel data)
        {
            ResEntity<List<ResProductTopsModel>> res = new ResEntity<List<ResProductTopsModel>>().Create();

            // The client field is replaced on every call; TjCommon.GetUser and the ZJDataInfoV2
            // probe below both read this verified client.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // Any CustomerId sent by the caller is overwritten with the verified user's
                // CustomerId.
                data.CustomerId = user.CustomerId;
                var records = new List<ResProductTopsModel>();

                ReqProductList reqProductList = new ReqProductList();
                reqProductList.ProductSearch = new ProductSearch()
                {
                    Platform = 1 //查询需要判断是否上架     1：小程序
                };
                reqProductList.Pagination = data.Pagination;
                // The filter is sent as JSON with platform fixed to 1. EnCodes is joined with
                // commas, so ["A","B"] becomes "A,B", and is otherwise sent as "". Results are
                // sorted ascending by SortCode, which fixes the output order.
                var productTopsModelList = new StoreProductTopsBLL().GetWcfPageList(new
                {
                    platform = 1,//  写死小程序获取
                    categoryId = data.CategoryId,
                    channelCode = data.ChannelCode,
                    enCode = data.EnCode,
                    enCodes = data.EnCodes.IsNotEmptyList() ? string.Join(",", data?.EnCodes) : "",
                    productTopId = data.ProductTopId
                }.ToJson()).OrderBy(t => { return t.SortCode; }).ToList();
                ResProductTopsModel obj = new ResProductTopsModel();
                // Each footprint is kept only if a product query restricted to that single
                // ProductTopId finds at least one product for the verified customer.
                foreach (var t in productTopsModelList)
                {
                    var data1 = new ProductSearch()
                    {
                        Platform = 1,
                        CustomerId = client.Data.CustomerId,
                        ProductTopId = new List<string>() { t.ProductTopId }
                    };
                    // The probe asks only for the first page of 20 rows, because only RecordCount
                    // and Code are checked, not the rows themselves.
                    var data2 = new TALBEREN.Application.ToolEntity.Common.Pagination()
                    {
                        Page = 1,
                        Rows = 20,
                        Sidx = "SortCode",
                        Sord = "desc"
                    };
                    var reqProductList1 = new ReqProductList
                    {
                        ProductSearch = data1,
                        Pagination = data2
                    };
                    var res1 = new ZJDataInfoV2(client).ProductList(reqProductList1, client, null, null);
                    if (res1.RecordCount > 0 && res1.Code == EnumCode.成功)
                    {
                        CommonMethod.Mapper(t, ref obj);
                        records.Add(obj);
                        // A fresh instance is created after each add so the next Mapper call does
                        // not overwrite the object already stored in records.
                        obj = new ResProductTopsModel();
                    }
                }
                res.Data = records;
                res.RecordCount = records != null ? records.Count() : 0;
                res.Msg = "获取成功！";
                res.Code = EnumCode.成功;
            }
            catch (Exception ex)
            {

                // The message appends the serialized request, and the method name is passed along
                // to identify where the failure occurred.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            // Costtime is set on both the success and exception paths, but a failed verification
            // returns before the timer starts.
            res.Costtime = CommonHelper.TimerEnd(watch);

            return res;
        }

        /// <summary>
        /// 更新用户搜藏商品
        /// </summary>
        public ResEntity EidtCustomerCollection(ReqUserCollection data)
        {
            ResEntity res = new ResEntity();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                if (data.ProductId.IsEmpty())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "产品ID不能为空！";
                    return res;
                }
                var user = TjCommon.GetUser(client);
                if (data.OpenId.IsEmpty() && user.UserId.IsEmpty())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "用户ID不能为空！";
                    return res;
                }
                // A non-empty OpenId in the request takes precedence over the verified user's
                // UserId. The chosen id is used for the lookup, the insert and the cache key.
                string userId = !data.OpenId.IsEmpty() ? data?.OpenId : user?.UserId;
                var bll = new StoreCustomerCollectionBLL();
                var model = bll.GetEntityByQuery(new
                {
                    customerCollectionId = data.CustomerCollectionId,
                    userId = userId,
                    productId = data.ProductId
                }.ToJson());
                // This acts like a toggle. An existing entry is deleted only when DeleteMark is 1
                // and is otherwise left unchanged. A missing entry is always inserted, whatever
                // DeleteMark holds.
                if (model != null)
                {
                    if (data.DeleteMark == 1)
                    {
                        bll.DeleteEntity(model.CustomerCollectionId);
                    }
                }
                else
                {
                    var entityTemp = new CustomerCollectionEntity()
                    {
                        UserId = userId,
                        ProductId = data.ProductId,
                        CategoryId = TjCommon.GetCollectCategoryId(client)
                    };
                    bll.SaveEntity("", entityTemp);
                }
                // For userId "u1" this clears "ToolWcfService_ZJDataInfo_Collect_u1". It runs
                // whether the entry was added, deleted or left alone.
                redisCache.RemoveCache("ToolWcfService_ZJDataInfo_Collect_" + userId);

                res.Code = EnumCode.成功;
                res.Msg = "修改成功";
                return res;
            }
            catch (Exception ex)
            {

                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }

        /// <summary>
        /// 取消用户搜藏商品
        /// </summary>
        public ResEntity RemoveCustomerCollection(ReqUserCollection data)
        {
            ResEntity res = new ResEntity();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Removal needs a non-empty list of product ids, unlike the single ProductId that
                // EidtCustomerCollection requires.
                if (!data.ProductIds.IsNotEmptyList())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "产品ID集合不能为空！";
                    return res;
                }
                var user = TjCommon.GetUser(client);
                if (data.OpenId.IsEmpty() && user.UserId.IsEmpty())
                {
                    res.Code = EnumCode.失败;
                    res.Msg = "用户ID不能为空！";
                    return res;
                }
                string userId = !data.OpenId.IsEmpty() ? data?.OpenId : user?.UserId;
                var bll = new StoreCustomerCollectionBLL();
                // ProductIds are joined with commas, so one query returns every matching
                // collection entry for this user.
                var models = bll.GetWcfPageList(new
                {
                    customerCollectionId = data.CustomerCollectionId,
                    userId = userId,
                    productIds = string.Join(",", data.ProductIds)
                }.ToJson(), null);
                // If nothing matched or DeleteMark is not 1, nothing is deleted and the cache is
                // kept, but the method still reports success.
                if (models.IsNotEmptyList())
                {
                    if (data.DeleteMark == 1)
                    {
                        bll.DeleteBatch(null, models.Select(t => t.CustomerCollectionId).ToList());
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_Collect_" + userId);
                    }
                }

                res.Code = EnumCode.成功;
                res.Msg = "操作成功";
                return res;
            }
            catch (Exception ex)
            {

                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }

        /// <summary>
        /// 获取搜藏商品列表
        /// </summary>
        public ResEntity<List<ResProductList>> GetCollectProductList(ReqUserCollection data)
        {
            ResEntity<List<ResProductList>> res = new ResEntity<List<ResProductList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);

                // The same OpenId-first rule applies here, but there is no check that the
                // resulting id is non-empty.
                var userId = !data.OpenId.IsEmpty() ? data.OpenId : user.UserId;

                //查询列表
                ReqProductList reqProductList = new ReqProductList()
                {
                    ProductSearch = new ProductSearch()
                    {
                        Platform = 1,
                        CollectorId = userId
                    },
                    Pagination = data.Pagination
                };
                // CollectorId limits the listing to products collected by this user, and the
                // caller's own Pagination is passed through unchanged.
                var res1 = new ZJDataInfoV2(client).ProductList(reqProductList, client, null, null);
                res.Data = res1.Data;
                res.RecordCount = res1.RecordCount;
                res.Msg = res1.Msg;
                res.Code = res1.Code;

            }
            catch (Exception ex)
            {

                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);

            return res;
        }

        /// <summary>
        /// 拍照识图搜索商品
        /// </summary> 
        public ResEntity<ResSearchProductByPic> SearchProductByPic(ReqSearchProductByPic data)
        {
            ResEntity<ResSearchProductByPic> res = new ResEntity<ResSearchProductByPic>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }

            // The delegated result is returned as it is, with no timing or exception handling
            // added here.
            return new ZJDataInfoV2(client).SearchProductByPic(data);
        } 
        
        /// <summary>
        /// 商品编码搜索商品
        /// </summary> 
        public ResEntity<ResSearchProductModel> SearchProductByCode(ReqSearchProductByCodeModel data)
        {
            var watch = CommonHelper.TimerStart();
            ResEntity<ResSearchProductModel> res = new ResEntity<ResSearchProductModel>();

            // Verification runs only when client is null, so a client that is already set is
            // reused as it stands.
            if (client==null) {
                client = new VerificationHelp().Verification();
            } 
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            if (data.SearchCode.IsEmpty())
            {
                res.Code = EnumCode.失败;
                res.Msg = "条码不能为空！";
                return res;
            }
            // res is replaced by the delegated result before Costtime is set. The early returns
            // above leave Costtime unset.
            res = new ZJDataInfoV2(client).SearchProductByCode(data,client);

            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }
    }
}
