/*
 * Exposes the smart-store product queries: every public method checks the caller's verification
 * result, hands the request to a new ZJDataInfoV2 built from it, and stamps the elapsed time on
 * the response. The verification result is kept in the shared client field. Most methods verify
 * only when that field is null and otherwise reuse it. ProductStockCondition,
 * ProductListConditionNums, GetProductTopsList and InlayProductListConditionNums verify again on
 * every call and overwrite the field. A failed verification returns an error result before any
 * data call, and only those four re-verifying methods catch exceptions from the data layer.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智慧门店服务接口
    /// </summary>
    public partial class StoreDataV2 : IStoreDataV2
    {
        #region 获取产品列表

        /// <summary>
        /// 获取产品列表（新）
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResProductList>> ProductList(ReqProductList data)
        {
            // The timer starts before verification, so Costtime here includes the time spent
            // verifying when client was still null.
            Stopwatch processbar = CommonHelper.TimerStart();
            // Request logging is done only in this method, and only when the InteIsLog setting
            // converts to true.
            if (Config.GetValue("InteIsLog").ToBool())
            {
                Utils.WriteLog("INFO", "ProductList", data.ToJson());
            }
            ResListEntity<List<ResProductList>> result = new ResListEntity<List<ResProductList>>().Create();
            // Verification runs only on first use; after that, every method using this check
            // reuses the stored client, even if it holds a failed result.
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                // The failure is copied from the client into the response, so the caller gets the
                // verification error instead of product data.
                result.Error(client);
                return result;
            }
            // The placeholder result is replaced by the one ZJDataInfoV2 returns, so Costtime must
            // be set after this call to land on the returned object.
            result = new ZJDataInfoV2(client).ProductList(data, null, null, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }


        /// <summary>
        /// 获取产品库存列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            ResListEntity<List<ResProductStockList>> result = new ResListEntity<List<ResProductStockList>>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // The nulls are cast to their types so the compiler can pick a single ProductStockList
            // overload; without the casts the call could be ambiguous.
            result = new ZJDataInfoV2(client).ProductStockList(data, (RequestHead<ClientEntity>)null, (List<ResWinCartList>)null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }

        #endregion

        #region 获取产品信息

        /// <summary>
        /// 获取产品信息
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProduct> Product(ReqStoreProduct data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            ResEntity<ResProduct> result = new ResEntity<ResProduct>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // This method has no try/catch, so an exception thrown by the data layer goes straight
            // to the caller.
            result = new ZJDataInfoV2(client).Product(data, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }

        #endregion

        #region 返回商品搜索所有条件

        /// <summary>
        /// 返回商品搜索所有条件
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> ProductListConditionModel(ReqProductListCondition data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            ResEntity<ResProductListConditionModel> result = new ResEntity<ResProductListConditionModel>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // Any customer id sent by the caller is overwritten with the verified client's own, so
            // conditions are always built for the authenticated customer.
            data.CustomerId = client.Data.CustomerId;
            result = new ZJDataInfoV2(client).GetProductConditionModelV2(data, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion

        #region 返回产品库存搜索条件

        /// <summary>
        /// 返回产品库存搜索条件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResProductStockCondition> ProductStockCondition(ReqProductStockCondition data)
        {
            ResEntity<ResProductStockCondition> result = new ResEntity<ResProductStockCondition>().Create();
            // Here verification runs on every call and replaces the shared client, unlike the
            // methods that verify only when it is null.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // The timer starts after verification, so Costtime covers only the data call.
            Stopwatch processbar = CommonHelper.TimerStart();
            try
            {
                // The client is passed both to the constructor and as an argument to
                // ProductStockConditionV2.
                result = new ZJDataInfoV2(client).ProductStockConditionV2(data, client);
                result.Costtime = CommonHelper.TimerEnd(processbar);
            }
            catch (Exception ex)
            {
                // On failure the error keeps the exception message, the request serialized as JSON
                // and this method's name. Costtime stays unset on this path because it is assigned
                // only inside the try.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        #endregion

        #region 获取产品列表条件数量


        /// <summary>
        /// 获取产品列表条件数量
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> ProductListConditionNums(ReqProductListCondition data)
        {
            ResEntity<ResProductListConditionNums> result = new ResEntity<ResProductListConditionNums>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch processbar = CommonHelper.TimerStart();
            try
            {
                // Like ProductStockCondition, Costtime is set only when this call succeeds.
                result = new ZJDataInfoV2(client).ProductListConditionNums(data, null);
                result.Costtime = CommonHelper.TimerEnd(processbar);
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        #endregion

        #region 获取产品详情推荐

        /// <summary>
        /// 获取产品详情推荐
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResProductList>> GetProductTopsList(ReqProductTopsModel data)
        {
            ResEntity<List<ResProductList>> result = new ResEntity<List<ResProductList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch processbar = CommonHelper.TimerStart();
            try
            {
                // The customer id comes from the user looked up for the verified client, not from
                // the request.
                var UserInfo = TjCommon.GetUser(client);
                data.CustomerId = UserInfo.CustomerId;
                // An empty ProductTopId is treated as nothing to recommend: the call returns
                // Success with null data and no Costtime, because the timer is read only at the
                // end of the method.
                if (data.ProductTopId.IsEmpty())
                {
                    result.Code = EnumCode.Success;
                    result.Data = null;
                    return result;
                }

                #region 产品列表
                // A fresh list request is built instead of passing the caller's data on, so only
                // the pagination is carried over and the search is fixed to platform 1.
                ReqProductList productList = new ReqProductList
                {
                    ProductSearch = new ProductSearch
                    {
                        Platform = 1
                    },
                    Pagination=data.Pagination
                };

                // The original request is passed as the fourth argument, which the other
                // ProductList call in this class leaves null.
                var reslist = new ZJDataInfoV2(client).ProductList(productList, client, null, data);

                // Data, record count, message and code are copied one by one, so the response type
                // stays ResEntity instead of the list call's ResListEntity.
                result.Data = reslist.Data;
                result.RecordCount = reslist.RecordCount;

                result.Msg = reslist.Msg;
                result.Code = reslist.Code;

                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Because this line sits after the try/catch, Costtime is recorded on both success and
            // failure.
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion
        #region 镶嵌饰品列表

        /// <summary>
        /// 获取镶嵌饰品列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResInlayProductList>> InlayProductList(ReqInlayProductList data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            ResEntity<List<ResInlayProductList>> result = new ResEntity<List<ResInlayProductList>>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            result = new ZJDataInfoV2(client).InlayProductList(data, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion

        #region 获取镶嵌饰品搜索所有条件

        /// <summary>
        /// 获取镶嵌饰品搜索条件
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> InlayProductConditionModel(ReqInlayProductCondition data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            ResEntity<ResProductListConditionModel> result = new ResEntity<ResProductListConditionModel>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // The request's ProductSearch must be non-null, since MainStoneMark is written here
            // before any call; setting it to 1 applies that filter to every inlay condition query
            // regardless of what the caller sent.
            data.ProductSearch.MainStoneMark = 1;
            result = new ZJDataInfoV2(client).GetInlayProductConditionModel(data, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion

        #region 获取镶嵌饰品详情

        /// <summary>
        /// 获取镶嵌饰品详情
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResInlayProduct> InlayProduct(ReqStoreProduct data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            // This result is built with a plain constructor, without Create(). It only matters on
            // the verification-failure path, because on success it is replaced by the data layer's
            // result.
            ResEntity<ResInlayProduct> result = new ResEntity<ResInlayProduct>();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            result = new ZJDataInfoV2(client).InlayProduct(data, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion

        #region 获取镶嵌饰品库存列表

        /// <summary>
        /// 获取镶嵌饰品库存列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResInlayProductStock>> InlayProductStockList(ReqProductStockList data)
        {
            Stopwatch processbar = CommonHelper.TimerStart();
            ResEntity<List<ResInlayProductStock>> result = new ResEntity<List<ResInlayProductStock>>().Create();
            if (client == null)
                client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            // The three trailing arguments are passed as null, as in the other stock list call.
            result = new ZJDataInfoV2(client).InlayProductStockList(data, null, null, null);
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion
        #region 获取镶嵌饰品列表条件数量

        /// <summary>
        /// 获取镶嵌饰品列表条件数量
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> InlayProductListConditionNums(ReqInlayProductListCondition data)
        {
            ResEntity<ResProductListConditionNums> result = new ResEntity<ResProductListConditionNums>().Create();
            // The client is verified again here, as in the other condition-count method.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch processbar = CommonHelper.TimerStart();
            try
            {
                // Unlike ProductListConditionNums, Costtime is not set inside the try.
                result = new ZJDataInfoV2(client).InlayProductListConditionNums(data, null);
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Costtime is set after the try/catch, so a failed call also reports how long it took.
            // If the data call throws, this lands on the placeholder result that carries the
            // error.
            result.Costtime = CommonHelper.TimerEnd(processbar);
            return result;
        }
        #endregion

    }
}
