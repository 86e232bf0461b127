/*
 * Store-order service operations that build a cached list of order-filter options, count orders
 * matching those filters, page through a customer's payment logs and start WeChat Pay orders. Most
 * public methods follow one pattern: start a timer, verify the caller into the shared `client`
 * field, return the failed verification at once, resolve the current store user with
 * TjCommon.GetUser, then query the BLL classes and wrap the result in a ResEntity with Costtime.
 * Certificates skips verification and only fills in merchant credentials. The option Ids that
 * GetStoreOrderConditionModel hands out, such as CreateDateMark "1" to "4", are the keys
 * OrderListConditionNums maps back to date ranges. Caching goes through the static `redisCache`,
 * and the payment calls share the `_WXPayment` instance.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using Learun.Application.TwoDevelopment;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Cache.Redis;
using Learun.Util;
using Learun.Util.WXPayment;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单类
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {

        /// <summary>
        /// 获取商品条件列表
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> GetStoreOrderConditionModel() {
            Stopwatch watch = CommonHelper.TimerStart();
            var res = new ResEntity<ResProductListConditionModel>().Create();
            // The verification result is stored in the class field `client`, not a local, and
            // every later step (GetUser, the clerk query, the cache key) reads it from there; each
            // call overwrites it.
            client = new Common.Help.VerificationHelp().Verification();
            if (client.Code != Learun.Util.EnumCode.Success) {
                res.Error(client);
                return res;
            }
            try {
                #region 搜索条件数据
                var data = Common.TjCommon.GetUser(client);
                // The key includes both AppId and CustomerId, so each store within each app caches
                // its own option list and one store never sees another's clerks.
                string cacheKey = "ToolWcfService_ZJDataInfo_GetStoreOrderConditionModel_" + client.AppId + "_" + data?.CustomerId;
                if (true) {
                    // Only a cached response whose Code is Success short-circuits; a cached
                    // failure falls through and is rebuilt and overwritten below.
                    var redis = ToolWcfService.StoreOrderV2.redisCache.GetCache<ResEntity<ResProductListConditionModel>>(cacheKey);
                    if (redis.IsNotEmpty() && redis.Code == EnumCode.Success) {
                        return redis;
                    }
                }
                var resData = new ResProductListConditionModel();
                //商品搜索列表
                var WinProductListConditionItems = new List<ProductListConditionModel>();
                //时间条件列表
                var createDateMarks = new List<SearchItem> {
                    new SearchItem{Id="1",Name="近3天" },
                    new SearchItem{Id="2",Name="1个月内" },
                    new SearchItem{Id="3",Name="3个月内" },
                    new SearchItem{Id="4",Name="半年内" }
                };
                // `i` gives each added group a 1-based Sort in the order added: order time is 1,
                // order source is 2, and the clerk group is 3 when it appears. The date Ids 1–4
                // are the CreateDateMark values OrderListConditionNums converts into ranges.
                int i = 0;
                if (createDateMarks.IsNotEmptyList()) {
                    i++;
                    WinProductListConditionItems.Add(new ProductListConditionModel() {
                        SelectdItems = createDateMarks,
                        SearchKey = "CreateDateMark",
                        SearchType = "Selectd",
                        Title = "下单时间",
                        Sort = i
                    });
                }
                //订单来源
                var OrderLinkMarks = new List<SearchItem> {
                    new SearchItem{Id="1",Name="已关联顾问定单" },
                    new SearchItem{Id="2",Name="未关联顾问定单" },
                };
                if (OrderLinkMarks.IsNotEmptyList()) {
                    i++;
                    WinProductListConditionItems.Add(new ProductListConditionModel() {
                        SelectdItems = OrderLinkMarks,
                        SearchKey = "OrderLinkMark",
                        SearchType = "Selectd",
                        Title = "定单来源",
                        Sort = i
                    });
                }
                var searchItems = new List<SearchItem>();
                // Clerks are filtered by the verified customer's id and status 1, and any clerk
                // without a WechatId is dropped; each remaining clerk becomes an option whose Id
                // is CustomerClerkId and whose label is Nickname.
                var clerklist = new ClientCustomerClerkBLL().GetWcfPageList(null, new { f = client.Data.CustomerId, status = 1 }.ToJson()).Where(t => t.WechatId.IsNotEmpty()).ToList();
                if (clerklist.IsNotEmptyList()) {
                    foreach (var item in clerklist) {
                        var search = new SearchItem();
                        search.Id = item.CustomerClerkId;
                        search.Name = item.Nickname;
                        searchItems.Add(search);
                    }
                }
                // The clerk group is added only when at least one clerk qualified, so a store with
                // no linked clerks gets just the two fixed groups.
                if (searchItems.IsNotEmptyList()) {
                    i++;
                    WinProductListConditionItems.Add(new ProductListConditionModel() {
                        SelectdItems = searchItems,
                        SearchKey = "CustomerClerkId",
                        SearchType = "Selectd",
                        Title = "珠宝顾问",
                        Sort = i
                    });
                }
                resData.WinProductListConditionItems = WinProductListConditionItems;
                res.Data = resData;
                //写缓存
                if (true) {
                    // Expiry is now plus the LongDataExpireTime setting in minutes; for example a
                    // value of 30 keeps the list for half an hour. It is reached only when
                    // building succeeded, so errors are never cached.
                    ToolWcfService.StoreOrderV2.redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
                #endregion
            } catch (Exception e) {
                // On an exception the response carries the error and the method name, and nothing
                // is written to the cache.
                res.Error(e, MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }

        /// <summary>
        /// 获取订单搜索条件商品总数
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> OrderListConditionNums(ReqOrderListCondition data) {
            var res = new ResEntity<ResProductListConditionNums>().Create();
            client = new Common.Help.VerificationHelp().Verification();
            if (client.Code != Learun.Util.EnumCode.Success) {
                res.Error(client);
                return res;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            try {

                #region 订单列表数量
                // A null request is replaced by an empty one so the property reads below don't
                // throw. After the swap, `data` and `reqData` refer to the same object, so every
                // edit made through `data` in the switch also reaches GetOrderConditionNum.
                ReqOrderListCondition reqData = new ReqOrderListCondition();
                if (data.IsNotEmpty())
                {
                    reqData = data;
                }
                data = reqData;

                var getUser = Common.TjCommon.GetUser(client);
                //下单时间数据处理
                if (data.CreateDateMark.IsNotEmpty())
                {
                    //时间区间
                    var createDateMarks = new Dictionary<int, SearchValue>{
                        { 1,new SearchValue{StartValue= DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd")   ,EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")  ,InputType="string" } },
                        { 2,new SearchValue{StartValue= DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd")   ,EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")  ,InputType="string" } },
                        { 3,new SearchValue{StartValue= DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd")   ,EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")  ,InputType="string" } },
                        { 4,new SearchValue{StartValue= DateTime.Now.AddMonths(-6).ToString("yyyy-MM-dd")   ,EndVallue= DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss")  ,InputType="string" } },
                    };
                    // FirstOrDefault on the dictionary returns a default pair with a null Value
                    // when the mark is not 1–4, so an unknown mark leaves the date filter
                    // untouched. For example, mark 1 gives a start two days back and an end of
                    // tomorrow, covering today and the two days before it.
                    var createDateMark = createDateMarks.FirstOrDefault(t => t.Key == data.CreateDateMark).Value;
                    if (createDateMark.IsNotEmpty())
                    {
                        if (data.OrderSearch.IsEmpty())
                        {
                            reqData.OrderSearch = new ResOrderSearch();
                        }
                        reqData.OrderSearch.CreateDateStart = createDateMark.StartValue;
                        reqData.OrderSearch.CreateDateEnd = createDateMark.EndVallue;
                    }
                }
                // The customer filter always comes from the verified user, replacing any
                // CustomerId the caller sent.
                reqData.CustomerId = getUser.CustomerId;
                // Consultant-link filtering runs only when no UniqueId is given and the current
                // app id is 2; otherwise the request goes to the count unchanged apart from dates
                // and customer.
                if (data.UniqueId.IsEmpty() && ToolWcfService.Common.StoreCommon.GetCurrAppId(client) == 2)
                {
                    if (data.OrderLinkMark.IsEmpty() && data.CustomerClerkId.IsEmpty())
                    {
                        // With neither a mark nor a clerk id, mark 3 is assumed, so the default
                        // count is scoped to the current machine's employee id.
                        data.OrderLinkMark = 3;//未关联顾问订单
                    }
                    switch (data.OrderLinkMark)
                    {
                        // Mark 1 with no clerk id filters by the current MachineId; with a clerk
                        // id nothing is added here and the clerk id on the request is left for the
                        // BLL to apply.
                        case 1://已关联顾问订单 
                            if (data.CustomerClerkId.IsEmpty())
                            {//并且未传递店员Id
                                if (data.OrderSearch == null)
                                {
                                    data.OrderSearch = new ResOrderSearch();
                                }
                                data.OrderSearch.CustomerEmployeeId = getUser.Machine.MachineId;//则按当前账号下的顾问订单

                            }
                            break;
                        case 2://未关联顾问订单 
                            // Mark 2 together with a clerk id returns a successful count of 0
                            // without querying, with Costtime set before the early return.
                            if (data.CustomerClerkId.IsNotEmpty())
                            {//并且传递店员Id则未关联，反显示不搜索
                                res.Costtime = CommonHelper.TimerEnd(watch);
                                res.Code = EnumCode.Success;
                                res.Data = new ResProductListConditionNums() { GoodsNums = 0 };
                                return res;
                            }
                            else
                            {//未传递店员Id，则显示当前账号下的所有未关联的数据
                                if (data.OrderSearch == null)
                                {
                                    data.OrderSearch = new ResOrderSearch();
                                }
                                data.OrderSearch.CustomerEmployeeId = getUser.Machine.MachineId;//则按当前账号下的顾问订单
                            }
                            break;
                        // Mark 3 applies the same MachineId filter as mark 2 without a clerk,
                        // which is also the filter used by the default above.
                        case 3://未关联顾问订单 
                            if (data.OrderSearch == null)
                            {
                                data.OrderSearch = new ResOrderSearch();
                            }
                            data.OrderSearch.CustomerEmployeeId = getUser.Machine.MachineId;//则按当前账号下的顾问订单
                            break;
                        default:
                            break;
                    }
                }
                #endregion

                int goodsNums;
                // The count is computed from `reqData`, which is the same object as `data`, so the
                // date range, customer id and employee filter set above are all included.
                goodsNums = storeClientOrderTocIBLL.GetOrderConditionNum(reqData);
                var resData = new ResProductListConditionNums();
                resData.GoodsNums = goodsNums;
                res.Data = resData;
                res.Costtime = CommonHelper.TimerEnd(watch);
            } catch (Exception e) {
                // The error message is extended with the request serialized as JSON to aid
                // diagnosis; Costtime is not set on this path.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;

        }

        /// <summary>
        /// 获取支付记录
        /// </summary>
        /// <returns></returns>
        /// <param name="data"></param>
        public ResEntity<List<ResOrderPayLogModel>> GetResPayLogList(ReqPlusOrderList data) {
            var res = new ResEntity<List<ResOrderPayLogModel>>();
            // This method verifies through Verification2 rather than Verification, unlike the
            // other endpoints here.
            client = new Common.Help.VerificationHelp().Verification2();
            if (client.Code != Learun.Util.EnumCode.Success) {
                res.Error(client);
                return res;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            try {
                var storeInfo = Common.TjCommon.GetUser(client);
                string uid = storeInfo?.CustomerId;
                // Without a resolved customer id the call fails with an invalid-account message
                // before any query runs.
                if (uid.IsEmpty()) {
                    res.Code = EnumCode.Fail;
                    res.Msg = "账号无效！";
                    return res;
                }
                // The verified customer id replaces any caller-supplied CustomerId before the log
                // query.
                data.CustomerId  = uid;
                #region 获取数据
                // When ComparePage yields a page with no sort column, logs are sorted by
                // CreateDate; a null page is passed through as is.
                var page = Common.ConvertObject.ComparePage(data.Pagination);
                if (page != null && page.sidx.IsEmpty()) {
                    page.sidx = "CreateDate";
                }
                // Defaults apply only when both bounds are empty: the last three months through
                // tomorrow. If only one bound is given, the other stays empty.
                if (data.OrderSearch.CreateDateStart.IsEmpty() && data.OrderSearch.CreateDateEnd.IsEmpty()) {
                    data.OrderSearch.CreateDateStart = DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd");
                    data.OrderSearch.CreateDateEnd = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                }
                var resListData = new StoreConsumerPayLogBLL().GetPayLogPageList(data, page).ToList();
                foreach (var item in resListData) {
                    // Dates are reparsed and reformatted as yyyy-MM-dd HH:mm:ss; a value that
                    // cannot be parsed throws and is reported by the catch below. PaymentDate is
                    // skipped when null or empty, leaving it as it came.
                    item.CreateDate = Convert.ToDateTime(item.CreateDate).ToString("yyyy-MM-dd HH:mm:ss");
                    if (!string.IsNullOrEmpty(item.PaymentDate)) {
                        item.PaymentDate = Convert.ToDateTime(item.PaymentDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
                res.Data = resListData;
                // With a page, the total comes from page.records as filled in by the paged query;
                // without one it is the number of rows returned.
                res.RecordCount = page != null ? page.records : resListData.Count;
                res.Msg = "获取成功！";
                #endregion
            } catch (Exception e) {
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(watch);
            return res;
        }


        /// <summary>
        /// 微信支付-获取证书
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public object Certificates(WXPayModel data) {
            // Merchant id, private key and serial number come from getWxPay and override whatever
            // the caller sent; if no configuration is found, null is returned instead of a
            // ResEntity.
            WXPayModel wXPayInfo = getWxPay();
            if (wXPayInfo == null) {
                return null;
            }
            data = data ?? new WXPayModel();
            data.MerchantId = wXPayInfo.MerchantId;
            data.PrivateKey = wXPayInfo.PrivateKey;
            data.SerialNo = wXPayInfo.SerialNo;
            return this._WXPayment.Certificates(data);
        }

        /// <summary>
        /// 微信支付-去支付|可测试
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<WxPayPlaceOrderOutput> WxPayPlaceOrder(ReqWxPayPlaceOrder data) {
            var res = new ResEntity<WxPayPlaceOrderOutput>().Create();
            client = new Common.Help.VerificationHelp().Verification();
            if (client.Code != Learun.Util.EnumCode.Success) {
                res.Error(client);
                return res;
            }

            var watch = CommonHelper.TimerStart();

            var storeInfo = Common.TjCommon.GetUser(client);

            // The customer's mini-program entry supplies both the APPMainId used to find payment
            // settings and the AppId sent to WeChat; if it is missing, the call fails with the
            // pending-application message.
            var myApp = new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity() { CustomerId = storeInfo.CustomerId }, null);
            if (myApp.Code != EnumCode.Success || myApp.Data.IsEmpty()) {
                res.Code = EnumCode.Fail;
                res.Msg = "小程序正在加急申请中，请等待...";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            }

            StoreWxPayinfoBLL storeWxPayinfoBLL = new StoreWxPayinfoBLL();
            StoreConsumerPayLogIBLL consumerPayLogTocBLL = new StoreConsumerPayLogBLL();
            //获取支付信息
            WxPayinfoEntity wxPayinfoEntities = storeWxPayinfoBLL.GetList(new { APPMainId = myApp.Data.APPMainId }.ToJson()).ToList().FirstOrDefault();
            if (wxPayinfoEntities == null) {
                res.Code = EnumCode.Fail;
                res.Msg = "支付信息不存在";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            }

            //检查是否已支付
            var checkPayLogs = consumerPayLogTocBLL.GetList(new { OrderId = data.orderEntry.OrderId }.ToJson()).ToList();
            var checkPayLog = checkPayLogs.Where(n => n.PayMark == 2).FirstOrDefault();
            if (checkPayLog != null) {
                res.Code = EnumCode.Fail;
                res.Msg = "订单已支付";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            }

            //获取订单数据
            var orderEntryEntity = new ZJOrderInfoV2(client).GetOrderEntry(data.orderEntry, null);
            if (orderEntryEntity.Data == null) {
                res.Code = EnumCode.Fail;
                res.Msg = "订单不存在";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            }
            // A new payment log with a fresh PayLogNo and PayMark 1 is saved before WeChat is
            // called, so each call that gets this far records its own log entry.
            ConsumerPayLogEntity consumerPayLogModel = new ConsumerPayLogEntity();
            consumerPayLogModel.Create();
            consumerPayLogModel.PayLogNo = Str.GetNewFinanceId();
            consumerPayLogModel.Amount = Convert.ToDecimal(orderEntryEntity.Data.TotalSellPrice);
            consumerPayLogModel.OrderNo = orderEntryEntity.Data.OrderNo;
            consumerPayLogModel.OrderId = orderEntryEntity.Data.OrderId;
            consumerPayLogModel.CustomerId = storeInfo.CustomerId;
            consumerPayLogModel.Description = "定单付款";
            consumerPayLogModel.PayMark = 1;
            // Expiry is the order's creation time plus two hours, formatted with a timezone
            // offset; for example, an order created at 10:00 at +08:00 expires at 12:00+08:00. The
            // same string is passed to WeChat below.
            consumerPayLogModel.TimeExpire = Convert.ToDateTime(orderEntryEntity.Data.CreateDate).AddHours(2).ToString("yyyy-MM-ddTHH:mm:sszzz");
            consumerPayLogTocBLL.SaveEntity(null, consumerPayLogModel);

            if (orderEntryEntity.Code != Learun.Util.EnumCode.Success || orderEntryEntity.Data.IsEmpty()) {
                res.Code = EnumCode.Fail;
                res.Msg = "小程序正在加急申请中，请等待...";
                res.Costtime = CommonHelper.TimerEnd(watch);
                return res;
            }
            // AountTotal is in the smallest currency unit: a TotalSellPrice of 128.50 becomes
            // 12850. OutTradeNo is the order number, and the notify URL ends with the MchId.
            var input = new WxPayPlaceOrderInput {
                MerchantId = wxPayinfoEntities.MchId,
                PrivateKey = wxPayinfoEntities.SecretKey,
                SerialNo = wxPayinfoEntities.SerialNo,
                AppId = myApp.Data.AppId,
                NotifyUrl = Config.GetValue("WxPayNotifyUrl") + "WxPayStoreOrder.svc/WxPayNotifyMessage/" + wxPayinfoEntities.MchId,
                Description = consumerPayLogModel.Description,
                AountTotal = Convert.ToInt32(orderEntryEntity.Data.TotalSellPrice * 100),
                OpenId = data.OpenId,
                OutTradeNo = orderEntryEntity.Data.OrderNo,
                TimeExpire = consumerPayLogModel.TimeExpire
            };
            // The WeChat response is returned as Data with the Code set by Create(); Costtime is
            // not filled on this path.
            res.Data = this._WXPayment.PlaceOrder(input);

            return res;
        }
    }
}
