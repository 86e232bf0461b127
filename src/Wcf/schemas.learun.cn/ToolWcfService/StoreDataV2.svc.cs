/*
 * Exposes two store-data service operations that verify the caller, then forward a signed request
 * to a remote data service. For each, the verified client is parsed into a user, and the user's id
 * and token, a device number, a time string and version "1" are written onto the request before a
 * signature is computed over those five values. ProductTopList takes only product ids from the
 * remote top list and fetches the full product details through ZJDataInfoV2.ProductList.
 * GetHelpNewsList returns the remote news list directly. Failures are reported through
 * ResListEntity.Error rather than thrown.
 */
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using ReqWinGetHelpNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinGetHelpNewsList;
using ReqWinProductTopList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductTopList;
using ResWinHomeNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinHomeNewsList;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        /// <summary>
        /// 查看商品
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResProductList>> ProductTopList(ReqWinProductTopList data)
        {
            ResListEntity<List<ResProductList>> resListEntity = new ResListEntity<List<ResProductList>>().Create();
            // Verification runs before any request work, so an unverified caller gets the
            // verification error back and no remote call is made.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resListEntity.Error(client);
                return resListEntity;
            }
            //计时
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                //解析用户信息
                ClientEntity user = TjCommon.GetUser(client);
                string cacheKey = "";
                bool IsCache = false;
                cacheKey = "ToolWcfService_StoreData_" + System.Reflection.MethodInfo.GetCurrentMethod().Name + "_";
                cacheKey += "_" + user.CustomerId;
                if (!data.EnCode.IsEmpty())
                {
                    cacheKey += "_" + data.EnCode;
                }
                // A ViewModel of 0 is treated as 1, and the changed value also goes into the
                // request sent on, because reqProductTopList is assigned from data below. Example:
                // CustomerId 42, empty EnCode and ViewModel 0 give the key
                // "ToolWcfService_StoreData_ProductTopList__42_1".
                if (data.ViewModel == 0)
                {
                    data.ViewModel = 1;
                }
                cacheKey += "_" + data.ViewModel;
                if (IsCache)
                {
                    //查看从缓存中读取性能最佳
                    var Cache = redisCache.GetCache<ResListEntity<List<ResProductList>>>(cacheKey);
                    if (Cache != null && Cache.RecordCount > 0)
                    {
                        Cache.Costtime = CommonHelper.TimerEnd(timer);
                        return Cache;
                    }
                }

                ReqWinProductTopList reqProductTopList = data;
                reqProductTopList.UserId = user.CustomerId;
                reqProductTopList.Device = 6;
                reqProductTopList.OnlineMark = user.Token;
                reqProductTopList.Time = TjCommon.Gettime("0", 6);
                reqProductTopList.VerId = "1";
                // Sign is computed last because it is built from Time, Device, UserId, VerId and
                // OnlineMark, so all five must already be set.
                reqProductTopList.Sign = ValidateHelper.GetOutSign(reqProductTopList.Time, reqProductTopList.Device, reqProductTopList.UserId, reqProductTopList.VerId, reqProductTopList.OnlineMark);

                WcfResultExtendEntityOfArrayOfResWinProductListYSshX9Ua wcfResultEntityOfArrayOfResWinProductList = dataService.ProductTopList(reqProductTopList);
                resListEntity.Data = default(List<ResProductList>);
                resListEntity.Msg = wcfResultEntityOfArrayOfResWinProductList.Msg;
                resListEntity.Code = wcfResultEntityOfArrayOfResWinProductList.Code;
                // On a non-success remote code the caller gets the remote Code and Msg with Data
                // left null, and no product details are fetched.
                if (wcfResultEntityOfArrayOfResWinProductList.Code != zbs_Client_References.ICyteVexDataApiServiceReference.Code.Success) return resListEntity;

                // Only the product ids of the top list are used; the details come from the
                // product-list query below.
                var productIds = wcfResultEntityOfArrayOfResWinProductList.Data.Select(t => t.ProductId).ToList();

                // Platform 1 and the top-list ids form the search, and Mapper then receives the
                // signed top-list request with this one by ref.
                ReqProductList reqProductList = new ReqProductList
                {
                    ProductSearch = new ProductSearch
                    {
                        ProductId = productIds,
                        Platform = 1
                    }
                };
                //参数映射
                CommonMethod.Mapper(reqProductTopList, ref reqProductList);
                // The response object is replaced here, so the Code and Msg set from the top-list
                // call above are overwritten by the product-list result.
                resListEntity = new ZJDataInfoV2(client).ProductList(reqProductList);
                // An empty remote RecordCount falls back to the number of returned products.
                // Example: an empty RecordCount with 8 products in Data gives 8, while a remote
                // count of 20 is kept even if only 8 products come back.
                resListEntity.RecordCount = wcfResultEntityOfArrayOfResWinProductList.RecordCount.IsEmpty() ? resListEntity.Data.Count() : wcfResultEntityOfArrayOfResWinProductList.RecordCount;
                resListEntity.Costtime = CommonHelper.TimerEnd(timer);

                if (IsCache && resListEntity.Code == EnumCode.Success)
                {
                    //长缓存
                    redisCache.WriteCache(resListEntity, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // The error text adds the request serialized as JSON, and the method name is
                // passed along with it.
                resListEntity.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return resListEntity;
        }


        /// <summary>
        /// 公告说明
        /// </summary>
        /// <param name="data">请求参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResWinHomeNewsList>> GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            ResListEntity<List<ResWinHomeNewsList>> resListEntity = new ResListEntity<List<ResWinHomeNewsList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                resListEntity.Error(client);
                return resListEntity;
            }
            try
            {
                ReqWinGetHelpNewsList reqGetHelpNewsList = data;
                ClientEntity user = TjCommon.GetUser(client);
                reqGetHelpNewsList.UserId = user.CustomerId;
                // This operation signs with device 34, whereas ProductTopList uses 6.
                reqGetHelpNewsList.Device = 34;
                reqGetHelpNewsList.OnlineMark = user.Token;
                reqGetHelpNewsList.Time = TjCommon.Gettime("0", 6);
                reqGetHelpNewsList.VerId = "1";
                reqGetHelpNewsList.Sign = ValidateHelper.GetOutSign(reqGetHelpNewsList.Time, reqGetHelpNewsList.Device, reqGetHelpNewsList.UserId, reqGetHelpNewsList.VerId, reqGetHelpNewsList.OnlineMark);

                // A missing Pagination is replaced with a new, default one before the request is
                // sent.
                if (reqGetHelpNewsList.Pagination == null)
                {
                    reqGetHelpNewsList.Pagination = new zbs_Client_References.ICyteVexDataApiServiceReference.Pagination();
                }
                WcfResultExtendEntityOfArrayOfResWinHomeNewsListYSshX9Ua wcfResultExtendEntityOfArrayOfResWinHomeNewsList = dataService.GetHelpNewsList(reqGetHelpNewsList);
                resListEntity.Data = default(List<ResWinHomeNewsList>);
                // Data and RecordCount are copied only on success, so a failed call returns null
                // Data.
                if (wcfResultExtendEntityOfArrayOfResWinHomeNewsList.Code == zbs_Client_References.ICyteVexDataApiServiceReference.Code.Success)
                {
                    resListEntity.Data = wcfResultExtendEntityOfArrayOfResWinHomeNewsList.Data.ToList();
                    resListEntity.RecordCount = wcfResultExtendEntityOfArrayOfResWinHomeNewsList.RecordCount;
                }

                // Code and Msg are copied whatever the outcome, so the remote status always
                // reaches the caller.
                resListEntity.Code = wcfResultExtendEntityOfArrayOfResWinHomeNewsList.Code;
                resListEntity.Msg = wcfResultExtendEntityOfArrayOfResWinHomeNewsList.Msg;
            }
            catch (Exception ex)
            {
                // As in ProductTopList, the request JSON is added to the error text.
                resListEntity.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return resListEntity;
        }
    }
}
