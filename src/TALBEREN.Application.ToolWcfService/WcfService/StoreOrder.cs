/*
 * Serves the store-order endpoints: the order-list filter options, the count of orders that match
 * a filter, a paged payment-log list, and WeChat Pay certificate, place-order and close-order
 * calls. Every method except Certificates first runs a VerificationHelp check and stores the
 * result in the shared client field, and returns early if its Code is not NONE. The filter options
 * are cached per app and customer, and OrderListConditionNums turns their CreateDateMark ids into
 * date ranges. A payment log's PayMark is set to 1 when WxPayPlaceOrder requests payment; a log
 * with 2 counts as paid and blocks a new request; CloseWxPayOrder sets the latest log to 4.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.WXPayment;
using WeChatThirdPartyService.WXPayment;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 商城订单
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 获取订单列表筛选条件
        /// </summary>
        /// <returns></returns>
        public ResEntity<ResProductListConditionModel> GetStoreOrderConditionModel()
        {

            // The stopwatch covers the whole call, but the early returns leave Costtime unset, and
            // a cache hit returns the Costtime stored when that response was cached.
            Stopwatch stopWatch = CommonHelper.TimerStart();
            var res = new ResEntity<ResProductListConditionModel>().Create();

            // client is an instance field, not a local; the code below reads client.AppId and
            // client.Data.CustomerId from it.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.NONE)
            {
                res.Error(client);
                return res;
            }

            try
            {
                var user = TjCommon.GetUser(client);

                var ff = "";
                var isSaveFormRedis = true;
                // The cache key joins the app id and the customer id; if user is null the last
                // part is empty, so all such callers share one key ending in "_".
                ff = $"ToolWcfService_ZJDataInfo_GetStoreOrderConditionModel_{client.AppId}_{user?.CustomerId}";

                if (isSaveFormRedis)
                {
                    // Only a cached response whose Code is NONE is returned; anything else falls
                    // through and the options are rebuilt.
                    var fristContent = redisCache.GetCache<ResEntity<ResProductListConditionModel>>(ff);
                    if (fristContent.IsNotEmpty() && fristContent.Code == EnumCode.NONE)
                    {
                        return fristContent;
                    }
                }

                var ss = new ResProductListConditionModel();
                var listItems = new List<ProductListConditionModel>();

                var selListConditionItems = new List<SearchItem>();
                // These ids "1" to "4" are the CreateDateMark values that OrderListConditionNums
                // turns into date ranges.
                selListConditionItems.Add(new SearchItem { Id = "1", Name = "近3天" });
                selListConditionItems.Add(new SearchItem { Id = "2", Name = "1个月内" });
                selListConditionItems.Add(new SearchItem { Id = "3", Name = "3个月内" });
                selListConditionItems.Add(new SearchItem { Id = "4", Name = "半年内" });
                // sort goes up only when a group is added, so Sort values stay consecutive; with
                // no qualifying clerks the result holds just two groups, sorted 1 and 2.
                var sort = 0;
                if (selListConditionItems.IsNotEmptyList())
                {
                    sort++;
                    listItems.Add(new ProductListConditionModel { SelectdItems = selListConditionItems, SearchKey = "CreateDateMark", SearchType = "Selectd", Title = "下单时间", Sort = sort });
                }

                var selListConditionItems2 = new List<SearchItem>();
                selListConditionItems2.Add(new SearchItem { Id = "1", Name = "已关联顾问定单" });
                selListConditionItems2.Add(new SearchItem { Id = "2", Name = "未关联顾问定单" });
                if (selListConditionItems2.IsNotEmptyList())
                {
                    sort++;
                    listItems.Add(new ProductListConditionModel { SelectdItems = selListConditionItems2, SearchKey = "OrderLinkMark", SearchType = "Selectd", Title = "定单来源", Sort = sort });
                }
                var selListConditionItems3 = new List<SearchItem>();
                // Lists the enabled clerks of client.Data.CustomerId (not user.CustomerId) and
                // keeps only those with a non-empty WechatId; each one becomes an option keyed by
                // CustomerClerkId and labelled with its Nickname.
                var searchClerkList = new ClientCustomerClerkBLL().GetWcfPageList(null, new
                {
                    CustomerId = client.Data.CustomerId,
                    EnabledMark = 1
                }.ToJson()).Where(t => t.WechatId.IsNotEmpty()).ToList();
                if (searchClerkList.IsNotEmptyList())
                {
                    foreach (var s in searchClerkList)
                    {
                        var sv = new SearchItem
                        {
                            Id = s.CustomerClerkId,
                            Name = s.Nickname
                        };
                        selListConditionItems3.Add(sv);

                    }

                }
                if (selListConditionItems3.IsNotEmptyList())
                {
                    sort++;
                    listItems.Add(new ProductListConditionModel { SelectdItems = selListConditionItems3, SearchKey = "CustomerClerkId", SearchType = "Selectd", Title = "珠宝顾问", Sort = sort });
                }

                ss.WinProductListConditionItems = listItems;
                res.Data = ss;

                if (isSaveFormRedis)
                {
                    // The cache lasts for the number of minutes in the config value
                    // LongDataExpireTime, so a value of 30 keeps the options for half an hour;
                    // this line runs only when the build succeeded.
                    redisCache.WriteCache<ResEntity<ResProductListConditionModel>>(res, ff, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                }
            }
            catch (Exception e)
            {
                // An exception skips the cache write, so a failed build is never cached.
                res.Error(e, MethodBase.GetCurrentMethod().Name);
            }

            res.Costtime = CommonHelper.TimerEnd(stopWatch);

            return res;
        }

        /// <summary>
        /// 筛选条件查询总的条数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> OrderListConditionNums(ReqOrderListCondition data)
        {
            var res = new ResEntity<ResProductListConditionNums>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.NONE)
            {
                res.Error(client);
                return res;
            }

            // Here the timer starts only after verification passes, so Costtime leaves out the
            // verification time.
            var stopWatch = CommonHelper.TimerStart();
            try
            {
                // A null request is swapped for an empty one, so the property reads below work and
                // the count runs with no filters.
                var rData = new ReqOrderListCondition();
                if (data.IsNotEmpty())
                {
                    rData = data;
                }
                var user = TjCommon.GetUser(client);

                // The date windows all end tomorrow at midnight so orders placed today are
                // included; mark 1 starts two days back, giving today plus the two days before it.
                if (rData.CreateDateMark.IsNotEmpty())
                {
                    var dic = new Dictionary<int, SearchValue>();
                    dic.Add(1, new SearchValue { StartValue = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), InputType = "string" });
                    dic.Add(2, new SearchValue { StartValue = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), InputType = "string" });
                    dic.Add(3, new SearchValue { StartValue = DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), InputType = "string" });
                    // Unlike marks 1 to 3, mark 4 formats its end with a time of day, giving
                    // tomorrow's date followed by the current clock time.
                    dic.Add(4, new SearchValue { StartValue = DateTime.Now.AddMonths(-6).ToString("yyyy-MM-dd"), EndVallue = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"), InputType = "string" });
                    // With no matching key, FirstOrDefault returns a default KeyValuePair whose
                    // Value is null; an unknown mark such as 5 then adds no date filter.
                    var fq = dic.FirstOrDefault(t => t.Key == rData.CreateDateMark).Value;
                    if (fq.IsNotEmpty())
                    {
                        if (rData.OrderSearch.IsEmpty())
                        {
                            // OrderSearch is created only when a date window applies, and any
                            // other values already in it are kept.
                            rData.OrderSearch = new ResOrderSearch();
                        }
                        rData.OrderSearch.CreateDateStart = fq.StartValue;
                        rData.OrderSearch.CreateDateEnd = fq.EndVallue;
                    }
                }
                // The customer is always taken from the authenticated user, overwriting any
                // CustomerId sent by the caller.
                rData.CustomerId = user.CustomerId;

                var now = storeClientOrderTocIBLL.GetOrderConditionNum(rData);

                var sd = new ResProductListConditionNums();
                sd.GoodsNums = now;

                res.Data = sd;
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
            }
            catch (Exception e)
            {
                // The request is appended as JSON to the error message to help diagnosis; Costtime
                // is not set on this path.
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;

        }

        public ResEntity<List<ResOrderPayLogModel>> GetResPayLogList(ReqPlusOrderList data)
        {
            var res = new ResEntity<List<ResOrderPayLogModel>>();

            // This endpoint uses the Verification2 check instead of Verification.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.NONE)
            {
                res.Error(client);
                return res;
            }

            var stopWatch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // A CustomerId in the request takes precedence over the signed-in user's; if both
                // are empty the call returns INVALID before any query.
                var customerId = data.CustomerId.IsEmpty() ? user.CustomerId : data.CustomerId;
                if (customerId.IsEmpty())
                {
                    res.Code = EnumCode.INVALID;
                    res.Msg = "账号无效！";
                    return res;
                }

                data.CustomerId = customerId;

                //分页设置
                var pagination = ConvertObject.ComparePage(data.Pagination);
                if (pagination != null)
                {
                    if (pagination.sidx.IsEmpty())
                    {
                        pagination.sidx = "CreateDate";
                    }
                }

                // The three-month default window applies only when both ends are empty; if one end
                // is given, both are left as sent.
                if (data.OrderSearch.CreateDateStart.IsEmpty() && data.OrderSearch.CreateDateEnd.IsEmpty())
                {
                    data.OrderSearch.CreateDateStart = DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd");

                    data.OrderSearch.CreateDateEnd = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                }

                // The request, already holding the resolved CustomerId and any default dates, is
                // passed with the pagination to the log query.
                var list = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreConsumerPayLogBLL()
                    .GetPayLogPageList(data, pagination).ToList();

                foreach (var j in list)
                {
                    // Both dates are parsed and rewritten as "yyyy-MM-dd HH:mm:ss"; an empty
                    // PaymentDate, as on an unpaid log, is left as is.
                    j.CreateDate = Convert.ToDateTime(j.CreateDate).ToString("yyyy-MM-dd HH:mm:ss");
                    if (!string.IsNullOrEmpty(j.PaymentDate))
                    {
                        j.PaymentDate = Convert.ToDateTime(j.PaymentDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }

                res.Data = list; //订单List
                // With paging, the total is read from pagination.records after the query;
                // otherwise it is the size of this list.
                res.RecordCount = pagination != null ? pagination.records : list.Count; //总记录数
                res.Msg = "获取成功！";
            }
            catch (Exception e)
            {
                res.Error(new Exception(e.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }

        public object Certificates(WXPayModel data)
        {
            // A null from getWxPay ends the call with null before the request is touched.
            var ff = getWxPay();
            if (ff == null)
            {
                return null;
            }

            // A null request is replaced by an empty one, then the merchant id, private key and
            // serial number always come from getWxPay's result, overwriting anything the caller
            // sent.
            data = data ?? new WXPayModel();
            data.MerchantId = ff.MerchantId;
            data.PrivateKey = ff.PrivateKey;
            data.SerialNo = ff.SerialNo;

            return _WXPayment.Certificates(data);
        }
        /// <summary>
        /// 申请微信支付单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<WxPayPlaceOrderOutput> WxPayPlaceOrder(ReqWxPayPlaceOrder data)
        {
            var res = new ResEntity<WxPayPlaceOrderOutput>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.NONE)
            {
                res.Error(client);
                return res;
            }
            var stopWatch = CommonHelper.TimerStart();

            var user = TjCommon.GetUser(client);

            // Payment needs the customer's app main record, both for its AppId and to find the
            // WeChat Pay settings; if it is missing or failed, the caller gets the "in
            // application" message.
            var appMain = new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = user.CustomerId });

            if (appMain.Code != EnumCode.NONE || appMain.Data.IsEmpty())
            {
                res.Code = EnumCode.INVALID;
                res.Msg = "小程序正在加急申请中，请等待...";
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                return res;
            }

            var wxPayinfoIBll = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreWxPayinfoBLL();
            var storeConsumerPayLogIBll = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreConsumerPayLogBLL();

            // If several WeChat Pay records match the app, the first one returned is used.
            var wxpTemp = wxPayinfoIBll.GetList(new
            {
                AppMainId = appMain.Data.APPMainId
            }.ToJson()).ToList();

            var wxPay = wxpTemp.FirstOrDefault();
            if (wxPay == null)
            {
                res.Code = EnumCode.INVALID;
                res.Msg = "支付信息不存在";
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                return res;
            }

            // Any log for this order with PayMark 2 means it is already paid, and no new log is
            // written.
            var noPayLogs = storeConsumerPayLogIBll.GetList(new
            {
                OrderId = data.orderEntry.OrderId,
            }.ToJson()).ToList().Where(n => n.PayMark == 2);

            var existPayingLog = noPayLogs.FirstOrDefault();
            if (existPayingLog != null)
            {
                res.Code = EnumCode.INVALID;
                res.Msg = "订单已支付";
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                return res;
            }
            // GetOrderEntry loads the order from the request's orderEntry; a null Data stops the
            // call before any payment log is saved.
            var order = new ZJOrderInfo(client).GetOrderEntry(data.orderEntry);
            if (order.Data == null)
            {
                res.Code = EnumCode.INVALID;
                res.Msg = "订单不存在";
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                return res;
            }
            // A new log with PayMark 1 is saved before WeChat is called, so each call that gets
            // this far adds one log for the order.
            var consumerPayLogEntity = new ConsumerPayLogEntity();
            consumerPayLogEntity.Create();
            consumerPayLogEntity.PayLogNo = Str.GetNewFinanceId();
            consumerPayLogEntity.Amount = Convert.ToDecimal(order.Data.TotalSellPrice);
            consumerPayLogEntity.OrderNo = order.Data.OrderNo;
            consumerPayLogEntity.OrderId = order.Data.OrderId;
            consumerPayLogEntity.CustomerId = user.CustomerId;
            consumerPayLogEntity.Description = "定单付款";
            consumerPayLogEntity.PayMark = 1;
            // The deadline is two hours after the order was created, formatted with its time-zone
            // offset; an order created at 10:00 at +08:00 gives "T12:00:00+08:00".
            consumerPayLogEntity.TimeExpire = Convert.ToDateTime(order.Data.CreateDate).AddHours(2).ToString("yyyy-MM-ddTHH:mm:sszzz");
            storeConsumerPayLogIBll.SaveEntity(null, consumerPayLogEntity);

            // At this point order.Data is known to be non-null, so this check stops only on a
            // non-NONE Code, after the log has been saved.
            if (order.Code != EnumCode.NONE || order.Data.IsEmpty())
            {
                res.Code = EnumCode.INVALID;
                res.Msg = "小程序正在加急申请中，请等待...";
                res.Costtime = CommonHelper.TimerEnd(stopWatch);
                return res;
            }

            // The notify URL ends with the merchant id so the callback can tell which merchant it
            // is for, and OutTradeNo is the order number.
            var wxpTemp2 = new WxPayPlaceOrderInput
            {
                MerchantId = wxPay.MchId,
                PrivateKey = wxPay.SecretKey,
                SerialNo = wxPay.SerialNo,
                AppId = appMain.Data.AppId,
                NotifyUrl = Config.GetValue("WxPayNotifyUrl") + "WxPayStoreOrder.svc/WxPayNotifyMessage/" + wxPay.MchId,
                Description = consumerPayLogEntity.Description,
                AountTotal = Convert.ToInt32(order.Data.TotalSellPrice * 100),
                OpenId = data.OpenId,
                OutTradeNo = order.Data.OrderNo,
                TimeExpire = consumerPayLogEntity.TimeExpire
            };

            // The WeChat response is returned as Data, and Costtime is not set on this success
            // path.
            res.Data = _WXPayment.PlaceOrder(wxpTemp2);
            return res;
        }

        public async Task CloseWxPayOrder(CloseWxPayOrderInput data)
        {
            // A failed check, like a missing merchant below, ends the call without any result or
            // error to the caller.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.NONE)
            {
                return;
            }
            // The merchant record is found by MchId, and the first match supplies the credentials.
            var wxPay = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreWxPayinfoBLL().GetList(new
            {
                MchId = data.MchId
            }.ToJson()).ToList().FirstOrDefault();
            if (wxPay == null)
            {
                return;
            }

            var storeConsumerPayLogIBll = new Learun.Application.TwoDevelopment.TALBEREN_WisdomStore.StoreConsumerPayLogBLL();

            // Whatever the latest log's current PayMark, the newest log for this order number (by
            // CreateDate) is set to 4.
            var noPayLogs = storeConsumerPayLogIBll.GetList(new
            {
                OrderNo = data.OrderNo,
            }.ToJson()).ToList().OrderByDescending(n => n.CreateDate);
            var existPayingLog = noPayLogs.FirstOrDefault();
            if (existPayingLog != null)
            {
                existPayingLog.PayMark = 4; //更改为关闭
                storeConsumerPayLogIBll.SaveEntity(existPayingLog.PayLogId, existPayingLog);
            }
            // CloseOrder runs even when no log was found; it uses the credentials stored for that
            // merchant.
            data.MerchantId = wxPay.MchId;
            data.PrivateKey = wxPay.SecretKey;
            data.SerialNo = wxPay.SerialNo;
            await _WXPayment.CloseOrder(data);
        }

    }
}
