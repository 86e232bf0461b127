/*
 * Exposes store query endpoints that follow the same pattern: create an empty response, verify the
 * caller, and return the verification error at once if it fails. Otherwise each endpoint either
 * hands the request to ZJDataInfo or fills in signing fields and calls dataService itself. Every
 * method stores its verification result in the shared client field, and later steps read that
 * field through ZJDataInfo and TjCommon.GetUser. When an exception is thrown, the error message
 * gets the serialized request and the method name added to it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;
using Learun.Util;
using System.ServiceModel.Activation;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using evrador_Client_References.ICyteVexDataApiServiceReference;
using ReqWinGetHelpNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinGetHelpNewsList;
using ReqWinProductTopList = zbs_Client_References.ICyteVexDataApiServiceReference.ReqWinProductTopList;
using ResWinHomeNewsList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinHomeNewsList;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {



        /// <summary>
        /// 获取商品优惠券数量
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductStockCondition> ProductStockCondition(ReqProductStockCondition data)
        {
            var result = new ResEntity<ResProductStockCondition>().Create();
            // The verified client goes into the shared field rather than a local, and both
            // ZJDataInfo and TjCommon.GetUser read it in the steps below.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                // The verification failure is copied onto the response, and the method returns
                // before the stopwatch starts, so Costtime stays unset.
                result.Error(client);
                return result;
            }
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                // ZJDataInfo returns a new response that replaces the one created above, so
                // Costtime has to be set after this assignment.
                result = new ZJDataInfo(client).ProductStockConditionV2(data, client);
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                // The error text is the exception message followed by the request as JSON.
                // Costtime is not recorded on this path.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 获取帮助中心列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResWinHomeNewsList>> GetHelpNewsList(ReqWinGetHelpNewsList data)
        {
            var result = new ResListEntity<List<ResWinHomeNewsList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var req = data;
                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                // The remote service identifies the caller by Device, user id, token and time.
                // This endpoint sends device code 34, and ProductTopList sends 6.
                req.Device = 34;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0");
                req.VerId = "1";
                // The signature is computed from Time, Device, UserId, VerId and OnlineMark, so it
                // must be computed after all five are assigned.
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                // When the caller leaves out paging, a default Pagination object is sent instead
                // of null.
                if (req.Pagination == null)
                {
                    req.Pagination = new Pagination();
                }
                //请求接口
                var res = dataService.GetHelpNewsList(req);
                // Data stays null unless the remote Code is 0, but Code and Msg are always copied
                // from the remote reply, including its failures.
                result.Data = null;
                if (res.Code == 0)
                {
                    result.Data = res.Data.ToList();
                    result.RecordCount = res.RecordCount;
                }
                result.Code = res.Code;
                result.Msg = res.Msg;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 商品搜索条件中数量
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> ProductListConditionNums(ReqProductListCondition data)
        {
            var result = new ResEntity<ResProductListConditionNums>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                result = new ZJDataInfo(client).ProductListConditionNums(data);
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 商品镶嵌搜索条件中数量
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> InlayProductListConditionNums(ReqInlayProductListCondition data)
        {
            var result = new ResEntity<ResProductListConditionNums>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                // Unlike ProductListConditionNums, this method sets no Costtime inside the try
                // block.
                result = new ZJDataInfo(client).InlayProductListConditionNums(data);
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Because this line comes after the try/catch, the elapsed time is also recorded when
            // an exception was caught.
            result.Costtime = CommonHelper.TimerEnd(stopwatch);
            return result;
        }

        /// <summary>
        /// 采购 人气推荐
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResProductList>> ProductTopList(ReqWinProductTopList data)
        {
            var result = new ResListEntity<List<ResProductList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            var stopwatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // The key is a prefix plus the method name and then the customer id after a double
                // underscore. For example, customer 42, EnCode "A1" and ViewModel 0 give
                // "ToolWcfService_StoreData_ProductTopList__42_A1_1".
                string cacheKey = "";
                bool cacheBool = false;    //是否缓存  
                cacheKey = "ToolWcfService_StoreData_" + System.Reflection.MethodBase.GetCurrentMethod().Name + "_";
                cacheKey += "_" + user.CustomerId;
                if (!data.EnCode.IsEmpty())
                {
                    cacheKey += "_" + data.EnCode;
                }
                // A ViewModel of 0 is treated as 1. The change is made on the incoming request
                // itself, so the cache key and the remote request both use 1.
                if (data.ViewModel == 0)
                {
                    data.ViewModel = 1;
                }
                cacheKey += "_" + data.ViewModel;
                if (cacheBool)
                {
                    var returnValue = redisCache.GetCache<ResListEntity<List<ResProductList>>>(cacheKey);
                    if (returnValue != null && returnValue.RecordCount>0)
                    {
                        returnValue.Costtime = CommonHelper.TimerEnd(stopwatch);
                        return returnValue;
                    }
                }
                var req = data;
                req.UserId = user.CustomerId;
                // This endpoint signs with device code 6, and GetHelpNewsList uses 34.
                req.Device = 6;
                req.OnlineMark = user.Token;
                req.Time = TjCommon.Gettime("0");
                req.VerId = "1";
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var response = dataService.ProductTopList(req);
                result.Data = null;
                result.Msg = response.Msg;
                result.Code = response.Code;
                // When the remote service fails, the response returns with the remote Code and
                // Msg, null Data and no Costtime.
                if (response.Code != 0)
                {
                    return result;
                }
                // From the remote list only the product ids are kept. Full product details are
                // then fetched again through ZJDataInfo.ProductList, with the search limited to
                // those ids and Platform 1.
                var list = response.Data.Select(t => t.ProductId).ToList();
                var reqList = new ReqProductList
                {
                    ProductSearch = new ProductSearch
                    {
                        ProductId = list,
                        Platform = 1,
                    },
                };
                // Fields from the signed request are mapped onto the product-list request before
                // it is sent.
                CommonMethod.Mapper(req, ref reqList);
                // This assignment replaces the response, so the Code and Msg copied from the
                // remote reply are overwritten by the ones ProductList returns.
                result = new ZJDataInfo(client).ProductList(reqList);
                // The remote RecordCount is used when it is not empty. Otherwise the count falls
                // back to the number of products ProductList returned, so five products found give
                // a RecordCount of 5.
                result.RecordCount = response.RecordCount.IsEmpty() ? result.Data.Count() : response.RecordCount;
                result.Costtime = CommonHelper.TimerEnd(stopwatch);
                //写入缓存
                if (cacheBool && result.Code == 0)
                {
                    redisCache.WriteCache(result, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // The JSON in the error text includes any changes made to data above, such as
                // ViewModel and the signing fields, if the exception came after they were set.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
    }   
}
