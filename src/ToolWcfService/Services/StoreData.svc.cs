/*
 * Implements the store-facing WCF operations for logging product browse events, querying visit
 * history and reading price-subsidy data. Every operation first sets the shared instance field
 * client from VerificationHelp and stops with the verification result if the check fails.
 * Otherwise it calls a BLL or ZJ helper keyed to the verified caller's customer, fills a response
 * envelope, and turns exceptions into error results that carry the serialized request.
 * SaveBrowseApiLog is the only writer: it ensures a consumer record for the WeChat user, stores
 * the event in Redis or the API log table depending on the LogCollectMark setting, then may push a
 * notification.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_Collection;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        #region 云点部分
        public ResEntity SaveBrowseApiLog(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqBrowseHistory data)
        {
            // Create() initialises the envelope, so an early return still yields whatever defaults
            // it sets.
            ResEntity result = new ResEntity().Create();

            client = new VerificationHelp().Verification();
            // Only these two codes reject the call here; any other non-success verification code
            // falls through to the logging logic, unlike the query operations below, which require
            // Success.
            if (client.Code == EnumCode.NoVerificationClientKey || client.Code == EnumCode.ErrorVerification)
            {
                result.Error(client);
                return result;
            }

            Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                // The caller's user record supplies CustomerId for the consumer lookup, the log
                // rows and the push target.
                var userInfo = TjCommon.GetUser(client);
                #region 新增呗
                // An empty ProductId returns without touching Code or Msg, so the caller gets the
                // envelope's initial state plus Costtime and nothing is saved.
                if (data.ProductId.IsEmpty())
                {
                    result.Costtime = CommonHelper.TimerEnd(watch);
                    Utils.WriteLog("产品ID为空，不做记录");
                    return result;
                }
                // Category is read through .Value, so a null Category throws and the outer catch
                // returns a storage-error message instead of this validation message.
                if (data.Category.Value.IsEmpty())
                {
                    result.Code = EnumCode.ServiceException;
                    result.Msg = "数据来源不能为空";
                    result.Costtime = CommonHelper.TimerEnd(watch);
                    return result;
                }
                if (data.WechatId.IsEmpty())
                {
                    result.Code = EnumCode.NoAuthorization;
                    result.Msg = "小程序用户信息不能为空";
                    result.Costtime = CommonHelper.TimerEnd(watch);
                    return result;
                }
                try
                {
                    ClientConsumerMainBLL consumerMainBll = new ClientConsumerMainBLL();
                    // The consumer is matched by OpenId, using the WeChat id sent with the
                    // request.
                    var consumerMainEntity = consumerMainBll.GetEntityByQuery(new { OpenId = data.WechatId }.ToJson());
                    if (consumerMainEntity == null)
                    {
                        // An unknown WeChat user becomes a blank entity with no
                        // CustomerAPPExpandId, so the block below fills and saves it; an existing
                        // consumer is only rewritten when its CustomerAPPExpandId is empty.
                        consumerMainEntity = new ClientConsumerMainEntity();
                    }
                    if (consumerMainEntity == null || consumerMainEntity.CustomerAPPExpandId.IsEmpty())
                    {
                        ZJCommonInfo info = new ZJCommonInfo(client);
                        var appRes = info.GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = userInfo.CustomerId });
                        // If the app lookup fails or returns no data, CustomerAPPExpandId stays
                        // unset and the consumer is still saved.
                        if (appRes != null && appRes.Code == EnumCode.Success)
                        {
                            consumerMainEntity.CustomerAPPExpandId = appRes.Data?.APPMainId;
                        }
                        CommonMethod.Mapper<ClientConsumerMainEntity, ReqBrowseHistory>(data, ref consumerMainEntity);
                        // OpenId and NickName are assigned after the mapper so they always hold
                        // the WeChat values, whatever the mapping copied.
                        consumerMainEntity.OpenId = data.WechatId;
                        consumerMainEntity.NickName = data.WechatNickName;
                        consumerMainBll.SaveEntity(consumerMainEntity?.ConsumerMainId, consumerMainEntity);
                    }
                }
                catch (Exception ex)
                {
                    // A failure while saving the consumer ends the whole call here, before any
                    // browse record is written or any message is pushed.
                    result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
                    result.Msg = "小程序用户信息写入失败";
                    result.Code = EnumCode.ServiceException;
                    return result;
                }
                #endregion

                bool isInsert = false;
                // The LogCollectMark setting picks the storage path: when true, the event goes to
                // Redis as a CollectionDataEntity; otherwise it is written directly as a
                // CustomerApiLogEntity row.
                if (Config.GetValue("LogCollectMark").ToBool())
                {
                    int? appId = 11;
                    // appId is passed by ref, so ConvertToAppId may replace the default with a
                    // value derived from client.AppId.
                    CommonMethod.ConvertToAppId(client?.AppId, ref appId);
                    var collectData = new CollectionDataEntity();
                    CommonMethod.Mapper<CollectionDataEntity, ReqBrowseHistory>(data, ref collectData);
                    if (!data.ProductId.IsEmpty())
                    {
                        collectData.DataValue = data.ProductId;
                        collectData.DicId = 1;
                    }
                    collectData.CustomerId = userInfo.CustomerId;
                    // CustomerSonId depends on the calling app: "21" takes the logged-in user id,
                    // "31" takes the WeChat id, and any other AppId keeps whatever the mapper
                    // copied.
                    if (client.AppId == "21")
                    {
                        collectData.CustomerSonId = userInfo.UserId;
                    }
                    if (client.AppId == "31")
                    {
                        collectData.CustomerSonId = data.WechatId;
                    }
                    collectData.AppId = appId;
                    if (Config.GetValue("LogCollectMark").ToBool())
                    {
                        collectData.Create();
                        // A fresh GUID in the key gives every browse event its own cache entry, so
                        // events never overwrite each other; the expiry is minutes from
                        // LongDataExpireTime, e.g. a setting of 30 keeps the entry until now plus
                        // 30 minutes.
                        string key = $"{Config.GetValue("RedisPrev")}CollectDataList_{Guid.NewGuid()}";
                        redisCache.WriteCache<CollectionDataEntity>(collectData, key, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }
                    isInsert = true;
                }
                else
                {
                    CustomerApiLogEntity apiLogEntity = new CustomerApiLogEntity();
                    if (data != null)
                    {
                        CommonMethod.Mapper<CustomerApiLogEntity, ReqBrowseHistory>(data, ref apiLogEntity);
                    }
                    if (!data.ProductId.IsEmpty())
                    {
                        apiLogEntity.KeyData = data.ProductId;
                    }
                    // A CustomerId copied from the request is kept; only an empty one falls back
                    // to the caller's customer.
                    if (apiLogEntity.CustomerId.IsEmpty())
                    {
                        apiLogEntity.CustomerId = userInfo.CustomerId;
                    }
                    if (!data.StoreEnCode.IsEmpty())
                    {
                        CustomerMachineLinkBLL link = new CustomerMachineLinkBLL();
                        // The store is resolved from the first machine link whose MachineEncoding
                        // equals StoreEnCode; with no match StoreCustomerId keeps its mapped
                        // value.
                        CustomerMachineLinkEntity linkEntity = link.GetList(new
                        {
                            MachineEncoding = data.StoreEnCode
                        }.ToJson()).FirstOrDefault();
                        if (linkEntity != null)
                        {
                            apiLogEntity.StoreCustomerId = linkEntity.StoreCustomerId;
                        }
                    }
                    apiLogEntity.Create();
                    new CommonNaturalBLL<CustomerApiLogEntity>().SaveEntity(apiLogEntity, "");
                    isInsert = true;
                }
                // Success is set before the push attempt so that a push failure only lowers the
                // code to Warning while the saved record stands.
                result.Msg = "保存成功";
                result.Code = EnumCode.Success;

                try
                {
                    // The push is sent only if the customer's MarketMsgPushMark role flag converts
                    // to true and a record was written; the product id travels as OrderId and the
                    // customer is the recipient.
                    var agreeRes = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "MarketMsgPushMark" });
                    var isAgressRes = agreeRes.Data.ToBool();
                    if (isInsert && isAgressRes)
                    {
                        new ZJCommonInfo(client).PushMqMsg(new ReqPushMsgModel
                        {
                            OrderId = data.ProductId,
                            Msg = $"{data?.WechatNickName} 浏览了您的云店小程序的产品，快来看看吧！",
                            UserId = userInfo?.CustomerId
                        }, client, false);
                    }
                }
                catch (Exception ex)
                {
                    // A push error keeps the Warning code and this message, and execution
                    // continues to the Costtime line.
                    result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
                    result.Msg = "消息推送出错";
                    result.Code = EnumCode.Warning;
                }
                result.Costtime = CommonHelper.TimerEnd(watch);
            }
            catch (Exception ex)
            {
                // Error sets the failure state, then Msg is overwritten; Costtime is not set on
                // this path.
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
                result.Msg = $"数据存储出错！";
            }
            return result;
        }

        /// <summary>
        /// 查询浏览呗历史
        /// </summary>
        /// <param name="data">参数实体</param>
        /// <returns>结果</returns>
        public ResEntity<List<ResBrowseHistory>> GetVisitHistory(ReqVisitModel data)
        {
            // Unlike SaveBrowseApiLog, any verification code other than Success is rejected here.
            var result = new ResEntity<List<ResBrowseHistory>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            #region 主方法
            try
            {
                #region 权限验证&初始化
                // Paging is read before the null check, using data?.Pagination so a null request
                // does not throw here.
                Pagination pagination = ConvertObject.ComparePage(data?.Pagination);
                // At least one of UniqueId, ConsumerMainId or CustomerClerkId must be present to
                // scope the history query.
                if (data == null || (data.UniqueId.IsEmpty() && data.ConsumerMainId.IsEmpty() && data.CustomerClerkId.IsEmpty()))
                {
                    result.Code = EnumCode.ParameterVerificationFailed;
                    result.Msg = "请求参数不能为空!";
                    result.Costtime = CommonHelper.TimerEnd(watch);
                    return result;
                }
                var user = TjCommon.GetUser(client);
                // CustomerId is always overwritten with the verified caller's customer, so a value
                // sent by the client never widens the query.
                data.CustomerId = user.CustomerId;
                if (data.UniqueId.IsNotEmpty())
                {
                    ClientCustomerClerkBLL bll = new ClientCustomerClerkBLL();
                    // A UniqueId is resolved to a clerk belonging to the same customer; the
                    // clerk's id then replaces any CustomerClerkId in the request.
                    var clerk = bll.GetWcfPageList(null, new { UniqueId = data.UniqueId, CustomerId = user.CustomerId }.ToJson()).FirstOrDefault();
                    if (clerk.IsEmpty())
                    {
                        result.Code = EnumCode.ParameterVerificationFailed;
                        result.Msg = "用户非顾问，无法修改会员信息!";
                        result.Costtime = CommonHelper.TimerEnd(watch);
                        return result;
                    }
                    data.CustomerClerkId = clerk.CustomerClerkId;
                }
                #endregion 
                #region 服务方法
                // The BLL applies the pagination and records the total in pagination.records.
                var res = new CustomerApiLogBLL().GetVisitHistory(data, pagination).ToList();
                result.Data = res;
                // With paging, RecordCount is the total match count rather than the page size,
                // e.g. a 10-row page out of 57 matches reports 57; without paging it is the list
                // length.
                result.RecordCount = pagination == null ? res.Count() : pagination.records;
                result.Code = EnumCode.Success;
                result.Costtime = CommonHelper.TimerEnd(watch);
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            #endregion
            return result;
        }
        #endregion

        #region 价格补贴部分
        /// <summary>
        /// 获取扩展列表
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果 </returns>
        public ResListEntity<List<ResProductExpandMainEntity>> GetExpandPageList(ReqProductExpandEntity data)
        {
            // No stopwatch is used here, so Costtime stays at its initial value.
            var result = new ResListEntity<List<ResProductExpandMainEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                Pagination pagination = ConvertObject.ComparePage(data?.Pagination);
                #region 服务方法
                // Only ProductId filters the query; a null request throws on data.ProductId and is
                // returned as an error by the catch.
                var res = new StoreProductExpandMainBLL().GetExpandPageList(pagination, new
                {
                    ProductId = data.ProductId
                }.ToJson()).ToList();
                result.Data = res;
                result.RecordCount = pagination == null ? res.Count() : pagination.records;
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 获取客户价格评分列表
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果 </returns>
        public ResListEntity<List<ResCommonPriceAddEntity>> GetResCommonPriceAddList(ReqPriceAddModel data)
        {
            var result = new ResListEntity<List<ResCommonPriceAddEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                #region 服务方法
                // The list is scoped to the verified caller's customer; the request object is only
                // used when serialising an error.
                var user = TjCommon.GetUser(client);
                var res = new StoreCommonPriceAddBLL().GetResCommonPriceAddList(new
                {
                    CustomerId = user.CustomerId,
                }.ToJson()).ToList();
                result.Data = res;
                // RecordCount is the number of rows returned, since this query is not paged.
                result.RecordCount = res.Count();
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 获取客户价格评分列表
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果 </returns>
        public ResListEntity<List<ResCommonPriceSonAddEntity>> GetResCommonPriceSonAddList(ReqPriceAddModel data)
        {
            var result = new ResListEntity<List<ResCommonPriceSonAddEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                #region 服务方法
                // The filter is built from fixed values rather than the request or the caller, so
                // data only appears in the error message.
                var res = new StoreCommonPriceSonAddBLL().GetResCommonPriceSonAddList(new
                {
                    CustomerId = "",
                    Mark = "",
                }.ToJson()).ToList();
                result.Data = res;
                result.RecordCount = res.Count();
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 查询客户价格补贴列表
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果 </returns>
        public ResListEntity<List<ResClientAddPriceEntity>> GetResAddPriceList(ReqPriceAddModel data)
        {
            var result = new ResListEntity<List<ResClientAddPriceEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                // Paging comes from the request, while the customer filter comes from the verified
                // caller.
                Pagination pagination = ConvertObject.ComparePage(data?.Pagination);
                #region 服务方法
                var user = TjCommon.GetUser(client);
                var res = new StoreClientAddPriceBLL().GetResAddPriceList(new
                {
                    CustomerId = user.CustomerId,
                }.ToJson(), pagination).ToList();
                result.Data = res;
                // RecordCount follows the same rule as the other paged lists: the pagination total
                // when paging, else the row count.
                result.RecordCount = pagination == null ? res.Count() : pagination.records;
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 查询客户价格补贴批次列表
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果 </returns>
        public ResListEntity<List<ResClientAddPriceBatchEntity>> GetResAddPriceBatchList(ReqPriceAddModel data)
        {
            var result = new ResListEntity<List<ResClientAddPriceBatchEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                Pagination pagination = ConvertObject.ComparePage(data?.Pagination);
                #region 服务方法
                // An empty filter object is passed, so only the pagination from the request shapes
                // this query.
                var res = new StoreClientAddPriceBatchBLL().GetResAddPriceBatchList(new
                {
                }.ToJson(), pagination).ToList();
                result.Data = res;
                result.RecordCount = pagination == null ? res.Count() : pagination.records;
                #endregion
            }
            catch (Exception ex)
            {
                result.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        /// <summary>
        /// 客户章回率列表
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果</returns>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity data)
        {
            var result = new ResEntity<ResCustomerPriceRate>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            // The whole envelope is replaced by the helper's result, and the request data is not
            // passed on; there is no try/catch, so an exception from the helper leaves this
            // method.
            result = new ZJDataInfo(client).GetCustomerPriceRate(null, null, null);
            // Costtime is set on the replacement result, after the helper has run.
            result.Costtime = CommonHelper.TimerEnd(watch);
            return result;
        }
        /// <summary>
        /// 客户价格融合结果
        /// </summary>
        /// <param name="data">参数</param>
        /// <returns>结果</returns>
        public ResEntity<ResCustomerPriceRate> GetCustomerPriceAddList(ReqPriceAddModel data)
        {
            var result = new ResEntity<ResCustomerPriceRate>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            // A missing request is replaced by a default model so the CategoryId defaulting below
            // cannot hit a null.
            if (data.IsEmpty())
            {
                data = new ReqPriceAddModel();
            }
            if (data.CategoryId.IsEmpty())
            {
                // An empty CategoryId falls back to 3 before the call.
                data.CategoryId = 3;
            }
            // As in GetCustomerPriceRate, the helper's result replaces the envelope, and only its
            // Costtime is set here.
            result = new ZJDataInfo(client).GetCustomerPriceAddList(data, null);
                result.Costtime = CommonHelper.TimerEnd(watch);
            return result;
        }
        #endregion
    }
}
