/*
 * Each method here is a service endpoint that first verifies the caller with VerificationHelp and
 * stores the result in the shared client member. It then resolves the logged-in user from that
 * result, calls a business-logic or helper class, and wraps the output in a response entity with a
 * code, a message and often the elapsed time. SaveBrowseApiLog records a product view. It makes
 * sure a consumer record exists for the mini-program user, then either queues a collection record
 * in the Redis cache or saves an API log row, depending on the LogCollectMark setting, and may
 * finally push a notification. The other endpoints read visit history, product extensions,
 * price-add lists and price rates, paging through Pagination when the request supplies one.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {

        public ResEntity SaveBrowseApiLog(ReqBrowseHistory data)
        {
            ResEntity res = new ResEntity().Create();
            // Only a token failure or a data verification error stops this method; any other
            // non-success verification code goes on to the logging below, while the other
            // endpoints here require success.
            client = new VerificationHelp().Verification();
            if (client.Code == EnumCode.token失败 || client.Code == EnumCode.验证数据错误)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                var loginUser = TjCommon.GetUser(client);
                // A view without a product id returns early without storing anything or setting an
                // error code, so the caller gets the response in the state Create left it.
                if (data.ProductId.IsEmpty())
                {
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    Utils.WriteLog("产品ID为空，不做记录");
                    return res;
                }
                if (data.Category.IsEmpty())
                {
                    // Source category and WeChat id are required, but each failure returns a
                    // different code.
                    res.Code = EnumCode.标识为空;
                    res.Msg = "数据来源不能为空";
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                if (data.WechatId.IsEmpty())
                {
                    res.Code = EnumCode.系统错误;
                    res.Msg = "小程序用户信息不能为空";
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                //查询用户表在写入小程序信息
                try
                {
                    ClientConsumerMainBLL bll = new ClientConsumerMainBLL();
                    // The consumer record is looked up by the mini-program openId, which is the
                    // request's WechatId.
                    ClientConsumerMainEntity entity = bll.GetEntityByQuery(new { openId = data.WechatId }.ToJson());
                    if (entity == null)
                    {
                        entity = new ClientConsumerMainEntity();
                    }
                    // A record is created or completed only when it has no app expand id, so a new
                    // record always goes through this branch and an existing one that already has
                    // an expand id is left untouched.
                    if (entity == null || entity.CustomerAPPExpandId.IsEmpty())
                    {
                        ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                        // The expand id is filled only when the app-main lookup returns the
                        // success code; otherwise the record is saved without it.
                        var appModel = zJCommonInfo.GetCustomerAPPMainModel(new StoreBaseEntity() { CustomerId = loginUser.CustomerId }, null);
                        if (appModel != null && appModel.Code == EnumCode.成功)
                        {
                            //补充小程序拓展ID
                            entity.CustomerAPPExpandId = appModel.Data?.APPMainId;
                        }
                        //补充其他信息
                        CommonMethod.Mapper(data, ref entity);
                        entity.OpenId = data.WechatId;
                        entity.NickName = data.WechatNickName;
                        // Saving is keyed by ConsumerMainId, so a record found by openId is
                        // written back under its own id.
                        bll.SaveEntity(entity.ConsumerMainId, entity);
                    }
                }
                catch (Exception ex)
                {
                    // A failure to write consumer info ends the call before any browse log is
                    // stored; the error is recorded, but the code is set back to success with a
                    // failure message.
                    res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
                    res.Msg = "小程序用户信息写入失败";
                    res.Code = EnumCode.成功;
                    return res;
                }
                var resFlag = false;
                //发布消息开关
                if (Config.GetValue("LogCollectMark").ToBool())
                {
                    int? appid = null;
                    // The client's AppId string is converted into the nullable integer that the
                    // collection record carries.
                    CommonMethod.ConvertToAppId(client?.AppId, ref appid);
                    var collectModel = new CollectionDataEntity();
                    CommonMethod.Mapper(data, ref collectModel);
                    // The product id was already checked as non-empty at the top, so the record is
                    // always tagged as a product collection with the product id as its value.
                    if (!data.ProductId.IsEmpty())
                    {
                        collectModel.DataValue = data.ProductId;
                        collectModel.DicId = (int)CollectionTypeEnum.Product;
                    }
                    collectModel.CustomerId = loginUser.CustomerId;
                    // The sub-customer id depends on the calling app: for AppId "21" it is the
                    // logged-in user id, and for "31" it is the WeChat id; any other app leaves
                    // what Mapper set.
                    if (client.AppId == "21")
                        collectModel.CustomerSonId = loginUser.UserId;
                    if (client.AppId == "31")
                        collectModel.CustomerSonId = data.WechatId;
                    collectModel.AppId = appid;
                    if (Config.GetValue("LogCollectMark").ToBool())
                    {
                        collectModel.Create();
                        //发送队列
                        string key_msg = Config.GetValue("RedisPrev") + "CollectDataList_" + Guid.NewGuid().ToString();
                        redisCache.WriteCache(collectModel, key_msg, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                    }
                    resFlag = true;
                }
                else
                {
                    CustomerApiLogEntity entity = new CustomerApiLogEntity();
                    if (data != null)
                    {
                        CommonMethod.Mapper(data, ref entity);
                    }
                    if (!data.ProductId.IsEmpty())
                    {
                        entity.KeyData = data.ProductId;
                    }
                    // The logged-in customer is used only when the mapped request left CustomerId
                    // empty.
                    if (entity.CustomerId.IsEmpty())
                    {
                        entity.CustomerId = loginUser.CustomerId;
                    }
                    if (!data.StoreEnCode.IsEmpty()) //通过网点编码查询员工ID
                    {
                        // The store code is resolved to a machine link and the first match
                        // supplies the store customer id; with no match the mapped value stays.
                        var customerMachineLink = new CustomerMachineLinkBLL().GetList(new { machineenCode = data.StoreEnCode }.ToJson()).FirstOrDefault();
                        if (customerMachineLink != null)
                            entity.StoreCustomerId = customerMachineLink.StoreCustomerId;
                    }
                    entity.Create();
                    CommonNaturalBLL<CustomerApiLogEntity> bll = new CommonNaturalBLL<CustomerApiLogEntity>();
                    bll.SaveEntity(entity);
                    resFlag = true;
                }
                // Success is set before the push so that a push failure can override it while the
                // stored record remains in place.
                res.Msg = "保存成功";
                res.Code = EnumCode.成功;
                try
                {
                    // The customer's role mark for the MarketMsgPushMark channel decides whether a
                    // push is sent; the mark comes from converting the response Data to a boolean.
                    var roleRes = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "MarketMsgPushMark" });
                    var roleMark = roleRes.Data.ToBool();
                    // A push needs both a completed store step and a true role mark; the product
                    // id travels in OrderId, and the text names the viewer's WeChat nickname.
                    if (resFlag && roleMark)
                        new ZJCommonInfo(client).PushMqMsg(new ReqPushMsgModel()
                        {
                            OrderId = data.ProductId,
                            Msg = $"{ data?.WechatNickName } 浏览了您的云店小程序的产品，快来看看吧！",
                            UserId = loginUser?.CustomerId
                        }, client);
                }
                catch (Exception ex)
                {
                    // Push errors are caught on their own, so the browse record is already saved
                    // when the response reports an exception code.
                    res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
                    res.Msg = "消息推送出错";
                    res.Code = EnumCode.异常;
                }

                // Elapsed time is set only on this path; the early return after a consumer-write
                // failure and the outer catch leave Costtime unset.
                res.Costtime = CommonHelper.TimerEnd(timer);
            }
            catch (Exception ex)
            {
                // The outer catch replaces the message, and the code is whatever Error assigns.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
                res.Msg = "数据存储出错！";
            }
            return res;
        }

        public ResEntity<List<ResBrowseHistory>> GetVisitHistory(ReqVisitModel data)
        {
            var res = new ResEntity<List<ResBrowseHistory>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();

            try
            {
                // When data is null, the null-conditional operator short-circuits the whole chain
                // and pagination becomes null.
                Pagination pagination = data?.Pagination.ComparePage();
                // Because && binds tighter than ||, the request is rejected when data is null or
                // when all three of UniqueId, ConsumerMainId and CustomerClerkId are empty; any
                // one of them is enough to continue.
                if (data == null || data.UniqueId.IsEmpty() && data.ConsumerMainId.IsEmpty() && data.CustomerClerkId.IsEmpty())
                {
                    res.Code = EnumCode.数据检验失败;
                    res.Msg = "请求参数不能为空!";
                    res.Costtime = CommonHelper.TimerEnd(timer);
                    return res;
                }
                var loginUser = TjCommon.GetUser(client);
                // The customer scope always comes from the logged-in user and overrides whatever
                // the request sent.
                data.CustomerId = loginUser.CustomerId;

                if (data.UniqueId.IsNotEmpty())
                {
                    // A UniqueId is resolved to the adviser (clerk) of the current customer
                    // through its login-count unique id; the first match wins.
                    ResCustomerClerkModel customerClerkModel = new ClientCustomerClerkBLL().GetWcfPageList(null, new { loginCountUniqueId = data.UniqueId, customerId = loginUser.CustomerId }.ToJson()).FirstOrDefault();
                    if (customerClerkModel.IsEmpty())
                    {
                        res.Code = EnumCode.数据为空;
                        res.Msg = "用户非顾问，无法修改会员信息!";
                        res.Costtime = CommonHelper.TimerEnd(timer);
                        return res;
                    }
                    // The resolved clerk id overwrites any CustomerClerkId sent in the request.
                    data.CustomerClerkId = customerClerkModel.CustomerClerkId;
                }

                List<ResBrowseHistory> apiList = new CustomerApiLogBLL().GetVisitHistory(data, pagination).ToList();
                res.Data = apiList;
                // When paging, the total is read from pagination.records after the query, so it
                // can exceed the size of the returned page; without paging, it is just the list
                // length.
                res.RecordCount = pagination != null ? pagination.records : apiList.Count;
                res.Code = EnumCode.成功;
                res.Costtime = CommonHelper.TimerEnd(timer);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResListEntity<List<ResProductExpandMainEntity>> GetExpandPageList(ReqProductExpandEntity data)
        {
            var res = new ResListEntity<List<ResProductExpandMainEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                Pagination pagination = data?.Pagination.ComparePage();
                // Product extensions are filtered only by the request's product id, and this
                // endpoint records no elapsed time.
                var list = new StoreProductExpandMainBLL().GetExpandPageList(pagination, new { productId = data.ProductId }.ToJson()).ToList();
                res.Data = list;
                res.RecordCount = pagination != null ? pagination.records : list.Count;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResListEntity<List<ResCommonPriceAddEntity>> GetResCommonPriceAddList(ReqPriceAddModel data)
        {
            var res = new ResListEntity<List<ResCommonPriceAddEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var loginUser = TjCommon.GetUser(client);
                // The price-add list is scoped to the logged-in customer and is not paged, so the
                // record count equals the number of rows returned.
                var list = new StoreCommonPriceAddBLL().GetResCommonPriceAddList(new { customerId = loginUser.CustomerId }.ToJson()).ToList();
                res.Data = list;
                res.RecordCount = list.Count();
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResListEntity<List<ResCommonPriceSonAddEntity>> GetResCommonPriceSonAddList(ReqPriceAddModel data)
        {
            var res = new ResListEntity<List<ResCommonPriceSonAddEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Both filter fields are sent as empty strings, so the request body is used only
                // in the error log.
                var list = new StoreCommonPriceSonAddBLL().GetResCommonPriceSonAddList(new { paFareServicePriceId = "", customerId = "" }.ToJson()).ToList();
                res.Data = list;
                res.RecordCount = list.Count();
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResListEntity<List<ResClientAddPriceEntity>> GetResAddPriceList(ReqPriceAddModel data)
        {
            var res = new ResListEntity<List<ResClientAddPriceEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                Pagination pagination = data?.Pagination.ComparePage();
                var loginUser = TjCommon.GetUser(client);
                // Client price-add rows are filtered by the logged-in customer and paged when a
                // pagination object is present.
                var list = new StoreClientAddPriceBLL().GetResAddPriceList(new { customerId = loginUser.CustomerId }.ToJson(), pagination).ToList();
                res.Data = list;
                res.RecordCount = pagination != null ? pagination.records : list.Count;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResListEntity<List<ResClientAddPriceBatchEntity>> GetResAddPriceBatchList(ReqPriceAddModel data)
        {
            var res = new ResListEntity<List<ResClientAddPriceBatchEntity>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            try
            {
                Pagination pagination = data?.Pagination.ComparePage();
                // The batch list is queried with an empty filter object, so only the paging
                // settings narrow the result.
                var list = new StoreClientAddPriceBatchBLL().GetResAddPriceBatchList(new { }.ToJson(), pagination).ToList();
                res.Data = list;
                res.RecordCount = pagination != null ? pagination.records : list.Count;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        public ResEntity<ResCustomerPriceRate> GetCustomerPriceRate(StoreBaseEntity data)
        {
            var res = new ResEntity<ResCustomerPriceRate>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();
            // The helper's response replaces the initial one entirely; the request body is not
            // passed on, and there is no try block, so exceptions from the helper propagate to the
            // caller.
            res = new ZJDataInfoV2(client).GetCustomerPriceRate(null);
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }

        public ResEntity<ResCustomerPriceRate> GetCustomerPriceAddList(ReqPriceAddModel data)
        {
            var res = new ResEntity<ResCustomerPriceRate>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch timer = CommonHelper.TimerStart();
            // A missing request is replaced by a new one so that the defaulting below can run; an
            // empty CategoryId defaults to 3 before the helper builds the list.
            if (data.IsEmpty()) data = new ReqPriceAddModel();
            if (data.CategoryId.IsEmpty()) data.CategoryId = 3;
            res = new ZJDataInfoV2(client).GetCustomerPriceAddList(data, null);
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }
    }
}
