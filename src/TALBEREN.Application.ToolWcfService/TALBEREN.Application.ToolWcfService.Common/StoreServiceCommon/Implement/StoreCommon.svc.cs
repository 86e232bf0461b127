/*
 * Implements a WCF service for store clients that returns gold prices, industry categories,
 * account data and pricing rules, saves per-customer pricing settings, registers accounts and
 * parses address text. Most operations first run VerificationHelp, keep the result in the instance
 * field client, and return its error when verification fails; later steps take the customer id,
 * user id and token from that result. Remote calls go through a static CommonClient that all
 * instances share and that the constructor rebuilds after a fault. Requests sent to it are stamped
 * with user id, device, token and time, and a signature is computed last from those fields. Price
 * and account lookups are cached per customer in a static cache, and most failures become an
 * exception code and message rather than a thrown error.
 */
using Learun.Util;
using Learun.Util.Operat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using evrador_Client_References.ICyteVexCommonServiceReference;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using TALBEREN.Application.ToolService.ToolWcfService;
using Learun.Util.Common;
using System.Collections;
using System.Threading.Tasks;
using WcfBaseEntity = evrador_Client_References.ICyteVexCommonServiceReference.WcfBaseEntity;
using OrderPrintService = TALBEREN.Application.ToolService.ToolWcfService.OrderPrintService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 注意: 如果更改此类名，则需要同时更改 config 文件中的 “StoreCommon” 
    /// </summary>
    // 注意: 为了启动 WCF 测试客户端以测试此服务，请在解决方案资源管理器中选择 StoreCommon.svc 或 StoreCommon.svc.cs，然后开始调试。
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class StoreCommon : IStoreCommon
    {
        /// <summary>
        /// This field is static, so one cache serves every service instance and thread. The price
        /// and account-info methods read and write entries here under keys that include a customer
        /// identifier, and RegisterAccountRegV2 reads SMS verification codes from it.
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// 是否日志记录
        /// </summary>
        public static string IsLog = Config.GetValue("InteIsLog");
        /// <summary>
        /// This client is shared by all instances and calls. The constructor creates it and
        /// replaces it after a fault, and the methods that talk to the remote service use it
        /// directly rather than opening their own client.
        /// </summary>
        public static ICommon dataService = null;

        /// <summary>
        /// Holds the result of the last verification run by this instance: its status code and,
        /// through TjCommon.GetUser or client.Data, the customer id, user id and token used for
        /// requests and database filters. Methods that re-verify overwrite it. GetGoldPrice and the
        /// other price methods verify only when it is still null, so within one instance they reuse
        /// an earlier result.
        /// </summary>
        RequestHead<ClientEntity> client;

        /// <summary>
        /// Has an empty body; a call only constructs the service instance and returns.
        /// </summary>
        public void DoWork()
        {
        }
        /// <summary>
        /// The check runs on every construction. The shared client is created when absent and
        /// replaced when WCF reports it Faulted, because a faulted channel can no longer carry
        /// calls. If the object is not an ICommunicationObject, the null-conditional yields null,
        /// the comparison is false and nothing is replaced.
        /// </summary>
        public StoreCommon()
        {
            // 每次调用WCF服务的时候，都会执行一下构造函数,初始化
            if (dataService == null || (dataService as ICommunicationObject)?.State == CommunicationState.Faulted)
                dataService = new CommonClient();
        }

        /// <summary>
        /// 行业分类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ClassificationData> ClassificationData(WcfBaseEntity data)
        {
            ResEntity<ClassificationData> res = new ResEntity<ClassificationData>().Create();
            // Verification always runs again here and overwrites the field. A failed result is
            // copied into the response before any remote call is made.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var _req = new WcfBaseEntity();
                // A request passed by the caller is reused as the same object, so the header
                // fields set below overwrite the caller's values. A null request is replaced by an
                // empty one.
                if (data != null)
                {
                    _req = data;
                }

                ClientEntity user = TjCommon.GetUser(client);
                _req.UserId = user.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                // The signature is computed last because it is derived from Time, Device, UserId,
                // VerId and OnlineMark. Changing any of those after this line would send a
                // signature that no longer matches them.
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);

                var _result = dataService.ClassificationData(_req);
                // Data is cleared first, so a non-success result carries no payload but still
                // passes on the remote code and message.
                res.Data = null;
                if (_result.Code == Code.Suc)
                {
                    // The fixed version segment goes into every image path. For example, id 12
                    // gives "categoryImage/Classification/v20220409/12.png" after the configured
                    // aliossUrl base, followed by a "?v=" query from Str.GenUniqueText, so each
                    // response carries a different URL.
                    string version = "v20220409";
                    ClassificationData updata = _result.Data;
                    // Count() on a null list throws, and the catch block reports it with the
                    // exception code. An empty list is returned as it came.
                    if (updata.ClassificationList.Count() > 0)
                    {
                        var _list = new List<ResClassificationList>();
                        foreach (var item in updata.ClassificationList)
                        {
                            ResClassificationList t = new ResClassificationList();
                            // Mapper copies the remote item's matching properties into the
                            // response type; only ImageUrl is then overwritten.
                            CommonMethod.Mapper(item, ref t);
                            t.ImageUrl = $"{Config.GetValue("aliossUrl")}categoryImage/Classification/{version}/{t.ClassificationId}.png?v={Str.GenUniqueText()}";
                            _list.Add(t);
                        }
                        // The rewritten list replaces the original array on the same data object,
                        // so res.Data below carries the new URLs.
                        updata.ClassificationList = _list.ToArray();
                    }
                    res.Data = _result.Data;
                }
                // Outside the exception path, code and message always come from the remote result,
                // so a remote failure reaches the caller with its own message.
                res.Code = _result.Code;
                res.Msg = _result.Msg;
            }
            catch (Exception ex)
            {
                // Any failure, remote or local, is reported as EnumCode.Exc with a fixed message.
                // The method name from the current stack frame and the request JSON go to the WARN
                // log.
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// 金价接口
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResGetWinGoldPrice>> GetGoldPrice(WcfBaseEntity data)
        {
            ResListEntity<List<ResGetWinGoldPrice>> res = new ResListEntity<List<ResGetWinGoldPrice>>();
            // Verification runs only when this instance has no result yet. When
            // GetMailSaleRateModel calls this method after verifying, the existing result is
            // reused and verification does not run twice.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var _req = new WcfBaseEntity();
                if (data != null)
                {
                    _req = data;
                }
                ClientEntity user = TjCommon.GetUser(client);
                _req.UserId = user.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);

                var result = dataService.GetGoldPrice(_req);
                res.Data = null;
                if (result.Code == Code.Suc)
                {
                    // On success the remote array becomes a list and its length is reported as
                    // RecordCount. On failure Data stays null and RecordCount keeps its initial
                    // value.
                    res.Data = result.Data.ToList();
                    res.RecordCount = result.Data.Count();
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// 惊喜接口一站式接口——新版获取金价
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResGoldPriceModel>> GetGoldPriceList(ReqPriceAddModel data = null)
        {
            ResListEntity<List<ResGoldPriceModel>> res = new ResListEntity<List<ResGoldPriceModel>>();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            // The timer starts after verification, so Costtime covers only the lookup work. Cache
            // hits return early and keep the Costtime stored with the cached entry.
            Stopwatch sw = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // A request that IsEmpty reports as empty is replaced by one for category 3, and a
                // request without a category also falls back to 3. The query and the cache key
                // therefore always carry a category.
                if (data.IsEmpty())
                {
                    data = new ReqPriceAddModel()
                    {
                        CategoryId = 3
                    };
                }
                if (data.CategoryId.IsEmpty())
                {
                    data.CategoryId = 3;
                }
                // This flag is always true, so the cache read below and the write at the end
                // always take place.
                bool cacheMark = true;
                // The key is built per customer and category. For example, customer C001 and
                // category 3 give "ToolWcfService_ZJCommonInfo_GetGoldPriceList_C001_3", so two
                // customers never share an entry.
                string cacheKey = "ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + user.CustomerId;
                if (data.CategoryId.IsNotEmpty())
                {
                    cacheKey += string.Format("_{0}", data.CategoryId);
                }
                if (cacheMark)
                {
                    // A cached response is returned as it is, with the code, message and Costtime
                    // it had when it was written.
                    var val = redisCache.GetCache<ResListEntity<List<ResGoldPriceModel>>>(cacheKey);
                    if (val != null)
                        return val;
                }
                List<ResGoldPriceModel> list = new List<ResGoldPriceModel>();
                // Loads the customer's price-add entries for the chosen category only.
                var resGoldPrices = new ZJDataInfoV2(client).GetCustomerPriceAddList(data);
                if (resGoldPrices.Code == EnumCode.Suc && resGoldPrices.Data != null)
                {
                    //客户定价模式
                    var clientAddPriceList = resGoldPrices.Data.ClientAddPriceList;
                    // Only shop settings for the requested category with both GoldPriceMark and
                    // PriceAddMark equal to 1 count. When none qualify, the loop is skipped and
                    // the response holds an empty list.
                    var shopSearchSettings = new DataCenter().GetShopSearchSetting(new { CustomerId = user?.CustomerId }.ToJson())
                        .Where(t => t.CategoryId == data.CategoryId && t.GoldPriceMark == 1 && t.PriceAddMark == 1)
                        .ToList();
                    if (shopSearchSettings.IsNotEmptyList())
                    {
                        foreach (var item in clientAddPriceList)
                        {
                            // An entry is kept only if a qualifying setting has the same
                            // PriceAddId and the entry's AddPriceCategory is 1 or 3. An entry with
                            // category 2, for example, is dropped even when a setting matches.
                            if (shopSearchSettings.Where(t => t.PriceAddId == item.PriceAddId).Count()==0)
                                continue;
                            if (item.AddPriceCategory != 1 && item.AddPriceCategory != 3)
                                continue;
                            // Price comes from UnitASalePrice when GoldPriceCategory is 1 and from
                            // GoldPriceUnitB otherwise. It is rounded to two places away from
                            // zero, so 412.125 becomes 412.13, and the timestamp is the server
                            // time of this call.
                            ResGoldPriceModel resGoldPrice = new ResGoldPriceModel
                            {
                                GoldName = item.PriceAddName,
                                Price = Math.Round(((item.GoldPriceCategory == 1) ? item.UnitASalePrice : item.GoldPriceUnitB).ToDouble(), 2, MidpointRounding.AwayFromZero),
                                DateTime = CommonMethod.DateToString(DateTime.Now)
                            };
                            list.Add(resGoldPrice);
                        }
                    }
                }
                // Code and message come from the price-add call even when filtering removed every
                // entry, so a success with zero records can be returned.
                res.Data = list;
                res.RecordCount = list.Count();
                res.Code = resGoldPrices.Code;
                res.Msg = resGoldPrices.Msg;
                // Only non-empty results are cached, so an empty answer is fetched again on every
                // call. The entry lives DataExpireTime minutes from config; with 5, for example,
                // it is valid until five minutes from now.
                if (cacheMark && res.RecordCount > 0)
                {
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            // Costtime is set on both the success path and the exception path; only the
            // verification-failure and cache-hit returns skip it.
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
        #region 获取回收金价格走对接二 等 主营回收和铂金定制、金银铂行情
        /// <summary>
        /// 获取回收金价格走对接二
        /// </summary>
        /// <returns></returns>
        public ResListEntity<List<ResGoldPriceModel>> GetReclaimGoldPriceList(ReqPriceAddModel data)
        {
            ResListEntity<List<ResGoldPriceModel>> res = new ResListEntity<List<ResGoldPriceModel>>();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            try
            {
                // The request must not be null: reading CategoryId on a null request throws, and
                // the catch block reports it. A missing category defaults to 4 here, not to 3 as
                // in GetGoldPriceList.
                if (data.CategoryId.IsEmpty())
                {
                    data.CategoryId = 4;
                }
                ClientEntity user = TjCommon.GetUser(client);
                bool cacheMark = true;
                // The key takes the method name from the current stack frame and the customer's
                // EnCode instead of the CustomerId used by GetGoldPriceList, for example
                // "ToolWcfService_ZJCommonInfo_GetReclaimGoldPriceList_<EnCode>_4". The two
                // methods therefore never share entries.
                string cacheKey = "ToolWcfService_ZJCommonInfo_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + "_" + user.CustomerEnCode;
                if (data.CategoryId.IsNotEmpty())
                {
                    cacheKey += string.Format("_{0}", data.CategoryId);
                }
                if (cacheMark)
                {
                    var val = redisCache.GetCache<ResListEntity<List<ResGoldPriceModel>>>(cacheKey);
                    if (val != null)
                        return val;
                }
                List<ResGoldPriceModel> list = new List<ResGoldPriceModel>();
                var resGoldPrices = new ZJDataInfoV2(client).GetCustomerPriceAddList(data);
                if (resGoldPrices.Code == EnumCode.Suc && resGoldPrices.Data != null)
                {
                    var clientAddPriceList = resGoldPrices.Data.ClientAddPriceList;
                    // There is no shop-setting filter here, unlike GetGoldPriceList: every entry
                    // with AddPriceCategory 1 or 3 is returned and priced the same way. A null or
                    // empty list gives an empty, uncached response.
                    if (clientAddPriceList.IsNotEmptyList())
                    {
                        foreach (var item in clientAddPriceList)
                        {
                            if (item.AddPriceCategory != 1 && item.AddPriceCategory != 3)
                                continue;
                            ResGoldPriceModel resGoldPrice = new ResGoldPriceModel
                            {
                                GoldName = item.PriceAddName,
                                Price = Math.Round(((item.GoldPriceCategory == 1) ? item.UnitASalePrice : item.GoldPriceUnitB).ToDouble(), 2, MidpointRounding.AwayFromZero),
                                DateTime = CommonMethod.DateToString(DateTime.Now)
                            };
                            list.Add(resGoldPrice);
                        }
                    }
                }
                res.Data = list;
                res.RecordCount = list.Count();
                res.Code = resGoldPrices.Code;
                res.Msg = resGoldPrices.Msg;

                if (cacheMark && res.RecordCount > 0)
                {
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }
        #endregion
        /// <summary>
        /// row74 查询对应客户零售金回收价
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResRetailGoldPriceModel>> GetRetailGoldPriceModel(ReqPriceAddModel data)
        {
            ResEntity<List<ResRetailGoldPriceModel>> res = new ResEntity<List<ResRetailGoldPriceModel>>();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            try
            {
                // A missing category defaults to 1. The category only affects the cache key,
                // because both tasks below query the fixed categories 3 and 4.
                if (data.CategoryId.IsEmpty())
                {
                    data.CategoryId = 1;
                }
                ClientEntity user = TjCommon.GetUser(client);
                bool cacheMark = true;
                // The key uses the customer's EnCode and the category, so each customer has one
                // cached pair of groups for each requested category.
                string cacheKey = "ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + user.CustomerEnCode;
                if (data.CategoryId.IsNotEmpty())
                {
                    cacheKey += string.Format("_{0}", data.CategoryId);
                }
                if (cacheMark)
                {
                    var val = redisCache.GetCache<ResEntity<List<ResRetailGoldPriceModel>>>(cacheKey);
                    // A cached entry is used only when it holds at least one group. Its Costtime
                    // is replaced with this call's elapsed time before it is returned.
                    if (val != null && val.Data.Count > 0)
                    {
                        val.Costtime = CommonHelper.TimerEnd(sw);
                        return val;
                    }
                }
                List<ResRetailGoldPriceModel> resRetailGoldPrices = new List<ResRetailGoldPriceModel>();
                //客户定价模式
                var dataInfoV = new ZJDataInfoV2(client);
                StoreClientShopSearchBLL bLL = new StoreClientShopSearchBLL();
                var shopSearchSettings = new DataCenter().GetShopSearchSetting(new { CustomerId = user?.CustomerId }.ToJson());

                List<Task> tasks = new List<Task>();
                // Group 1 is built from category 3 prices and filtered by the category 3 settings
                // with both marks equal to 1. The result is read without checking its code, so if
                // the call returns no Data the access throws inside the task, and WaitAll then
                // fails the whole method.
                Task t1 = new Task(() =>
                {
                    var clientAddPriceList1 = dataInfoV.GetCustomerPriceAddList(new ReqPriceAddModel()
                    {
                        CategoryId = 3
                    }, client).Data.ClientAddPriceList;

                    var shopSearchSetting1 = shopSearchSettings.Where(t => t.CategoryId == 3 && t.GoldPriceMark == 1 && t.PriceAddMark == 1)
                        .ToList();
                    // Without a qualifying setting this group is skipped entirely. A group is
                    // added only when at least one price survives the filters.
                    if (shopSearchSetting1.IsNotEmptyList())
                    {
                        List<ResGoldPriceModel> list = new List<ResGoldPriceModel>();
                        foreach (var item in clientAddPriceList1)
                        {
                            if (shopSearchSetting1.Where(t => t.PriceAddId == item.PriceAddId).Count() == 0)
                                continue;
                            if (item.AddPriceCategory != 1 && item.AddPriceCategory != 3)
                                continue;
                            ResGoldPriceModel resGoldPrice = new ResGoldPriceModel
                            {
                                GoldName = item.PriceAddName,
                                Price = Math.Round(((item.GoldPriceCategory == 1) ? item.UnitASalePrice : item.GoldPriceUnitB).ToDouble(), 2, MidpointRounding.AwayFromZero),
                                DateTime = CommonMethod.DateToString(DateTime.Now)
                            };
                            list.Add(resGoldPrice);
                        }
                        if (list.IsNotEmptyList())
                        {
                            // Both tasks append to the same list, so each add takes a lock on that
                            // list.
                            lock (resRetailGoldPrices) resRetailGoldPrices.Add(new ResRetailGoldPriceModel { Title = "零售金价", Icon = "icon-qiandaizi-xianxing", SortCode = 1,List = list });
                        }
                    }
                });
                t1.Start();
                tasks.Add(t1);
                // Group 2 is built from category 4 prices. It checks the code and Data first, so a
                // failed call adds no group and does not fail the method.
                Task t2 = new Task(() =>
                {
                    var resGoldPrices = dataInfoV.GetCustomerPriceAddList(new ReqPriceAddModel()
                    {
                        CategoryId = 4
                    }, client);
                    if (resGoldPrices.Code == EnumCode.Suc && resGoldPrices.Data != null)
                    {
                        // Keeps the settings for category 4 with both marks equal to 1. An empty
                        // result makes every entry fail the PriceAddId test below, so no group is
                        // added.
                        var shopSearchSetting2 = shopSearchSettings.Where(t => t.CategoryId == 4 && t.GoldPriceMark == 1 && t.PriceAddMark == 1)
                        .ToList();
                        //客户定价模式
                        var clientAddPriceList = resGoldPrices.Data.ClientAddPriceList;
                        if (clientAddPriceList.IsNotEmptyList())
                        {
                            List<ResGoldPriceModel> list = new List<ResGoldPriceModel>();
                            foreach (var item in clientAddPriceList)
                            {
                                if (shopSearchSetting2.Where(t => t.PriceAddId == item.PriceAddId).Count() == 0)
                                    continue;
                                if (item.AddPriceCategory != 1 && item.AddPriceCategory != 3)
                                    continue;
                                ResGoldPriceModel resGoldPrice = new ResGoldPriceModel
                                {
                                    GoldName = item.PriceAddName,
                                    Price = Math.Round(((item.GoldPriceCategory == 1) ? item.UnitASalePrice : item.GoldPriceUnitB).ToDouble(), 2, MidpointRounding.AwayFromZero),
                                    DateTime = CommonMethod.DateToString(DateTime.Now)
                                };
                                list.Add(resGoldPrice);
                            }
                            if (list.IsNotEmptyList())
                            {
                                lock (resRetailGoldPrices) resRetailGoldPrices.Add(new ResRetailGoldPriceModel { Title = "回收服务", Icon = "icon-new_Transaction", SortCode = 2, List = list });
                            }
                        }
                    }
                });
                t2.Start();
                tasks.Add(t2);

                // Blocks until both tasks are done. If either task threw, WaitAll raises an
                // AggregateException, and the catch block turns it into an error response.
                Task.WaitAll(tasks.ToArray());

                // The tasks can finish in either order, so sorting by SortCode fixes the output:
                // retail prices (1) come before recycling (2). RecordCount counts groups, from 0
                // to 2, not prices.
                res.Data = resRetailGoldPrices.OrderBy(t => t.SortCode).ToList();
                res.RecordCount = resRetailGoldPrices.Count();

                // Only a result with at least one group is cached, so a customer with no
                // qualifying prices triggers both remote calls again on the next request.
                if (cacheMark && res.RecordCount > 0)
                {
                    redisCache.WriteCache(res, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                // res.Error fills the response from the exception, and the message is then
                // replaced by a fixed one.
                res.Error(ex, "");
                res.Msg = "数据获取异常！";
            }
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        /// 获取金价和boss系统同步
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResGetGoldPrice>> GetBaseGoldPrice(WcfBaseEntity data)
        {
            ResListEntity<List<ResGetGoldPrice>> res = new ResListEntity<List<ResGetGoldPrice>>();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var _req = new WcfBaseEntity();
                if (data != null)
                {
                    _req = data;
                }
                ClientEntity user = TjCommon.GetUser(client);
                _req.UserId = user.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);


                // The price list comes from ZJCommonInfo with the verified client, not from the
                // shared remote client.
                ResListEntity<List<ResGetGoldPrice>>  result = new ZJCommonInfo(client).GetBaseGoldPrice();

                res.Data = null;
                // Data and RecordCount are filled only on success; the remote code and message are
                // passed on either way.
                if (result.Code == EnumCode.Suc)
                {
                    res.Data = result.Data.ToList();
                    res.RecordCount = result.Data.Count();
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// 获取小程序码
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> GetMiniProCodeUrl(ReqGetWinMiniProCodeUrlModel data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            // Verification always runs again here. There is no try block, so an exception from
            // ZJCommonInfo leaves this method; because the service sets
            // IncludeExceptionDetailInFaults, its details are sent to the caller in the fault.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            Stopwatch sw = CommonHelper.TimerStart();
            // The delegate's response replaces the one created above, and only Costtime is added
            // to it.
            res = new ZJCommonInfo(client).GetMiniProCodeUrl(data, client);
            res.Costtime = CommonHelper.TimerEnd(sw);
            return res;
        }

        /// <summary>
        /// 获取账户信息plus
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqAccountPLUSInfo data)
        {
            ResEntity<ResGetWinAccountPLUSInfo> res = new ResEntity<ResGetWinAccountPLUSInfo>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Delegates to ZJCommonInfo. Data is passed on only when that call reports
                // success; otherwise it is cleared and only the code and message are returned.
                var result = new ZJCommonInfo(client).GetAccountPLUSInfo(data);
                res.Data = null;
                if (result.Code == EnumCode.Suc)
                {
                    var PFShowGoldWeight = result.Data.LicenseCheckMark;
                    res.Data = result.Data;
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// 新增获取账户信息plus wcf拆借
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResGetAccountPLUSInfo> GetStoreAccountPLUSInfo(ReqAccountPLUSInfo data)
        {
            ResEntity<ResGetAccountPLUSInfo> res = new ResEntity<ResGetAccountPLUSInfo>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity user = TjCommon.GetUser(client);
                // 存在则返回数据
                string cacheKey = "";
                // The key ends in a double underscore before the customer id, for example
                // "ToolWcfService_ZJCommonInfo_GetStoreAccountPLUSInfo__C001". Any code that reads
                // this entry must build the key the same way.
                cacheKey = "ToolWcfService_ZJCommonInfo_GetStoreAccountPLUSInfo_";
                cacheKey += "_" + user.CustomerId;
                bool cacheMark = true;
                if (cacheMark)
                {
                    // Only the account data is cached, not the whole response. A hit therefore
                    // rebuilds the response with a success code and the message "OK" instead of
                    // the remote message.
                    var val = redisCache.GetCache<ResGetAccountPLUSInfo>(cacheKey);
                    if (val != null)
                    {
                        res.Data = val;
                        res.Code = EnumCode.Suc;
                        res.Msg = "OK";
                        return res;
                    }
                }

                ReqWinAccountPLUSInfo _req = new ReqWinAccountPLUSInfo();
                // Mapper first copies the request's matching fields. The header fields set next
                // overwrite any copied values, and the signature is computed last from them. If
                // the user is absent, the null-conditionals leave UserId and token null instead of
                // throwing.
                CommonMethod.Mapper(data, ref _req);
                _req.UserId = user?.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user?.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);


                var result = dataService.GetAccountPLUSInfo(_req);
                ClientCustomerPlusBLL tb = new ClientCustomerPlusBLL();

                var isCurrentRetail = tb.GetEntity(data.EnCode);
                res.Data = null;
                // The response needs both a success code and non-null Data. The remote data is
                // copied into the local response type by Mapper.
                if (result.Code == Code.Suc && result.Data != null)
                {
                    ResGetAccountPLUSInfo info = new ResGetAccountPLUSInfo();
                    CommonMethod.Mapper(result.Data, ref info);
                    res.Data = info;
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
                // Only successful, non-empty results are cached, for DataExpireTime minutes, so a
                // failure is retried on the next call.
                if (cacheMark && res.Code == EnumCode.Suc && res.Data != null)
                {
                    redisCache.WriteCache(res.Data, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = "数据获取出错！";
                res.Data = null;
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        public ResValueEntity<string> SetPFPlusShowGoldWeightMark(ReqSetPFPlusShowGoldWeightMark data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Fixed role id. The setting is stored as a per-customer detail row of this role,
                // and the method returns an error code when the role row is not found.
                string SaleRateId = "0D774DB0-B389-44D5-9CFB-B0F05377379F";
                CustomerRoleBLL roleBLL = new CustomerRoleBLL();
                CustomerRoleEntity roleEntity = roleBLL.GetEntity(SaleRateId);
                if (roleEntity == null)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "金重显示设置失败！";
                    return res;
                }

                CustomerRoleDetailBLL       detailBLL = new CustomerRoleDetailBLL();
                // FirstOrDefault uses the first detail row that matches this customer and role; on
                // first use a new row is created.
                CustomerRoleDetailEntity detailEntity = detailBLL.GetEntitysByField(t => t.StoreCustomerId == client.Data.CustomerId && t.CustomerRoleId == roleEntity.CustomerRoleId).FirstOrDefault();
                if (detailEntity == null)
                {
                    detailEntity = new CustomerRoleDetailEntity
                    {
                        StoreCustomerId = client.Data.CustomerId,
                        CustomerRoleId = SaleRateId,
                        CreateUserId = client.Data.UserId,
                        EnabledMark = 1,
                        DeleteMark = 0
                    };
                    // ExamineStatus is 0 when the requested mark is 0 and 2 for any other value,
                    // so 1 and 5 both give 2.
                    detailEntity.ExamineStatus = data.PFPlusShowGoldWeightMark == 0 ? 0 : 2;
                    // A new row gets a fresh GUID and passes through CommonMethod.Create before it
                    // is saved with an empty key. The update branch below passes the existing row
                    // id instead.
                    detailEntity.CustomerRoleDetailId = Guid.NewGuid().ToString();
                    CommonMethod.Create(client.Data, ref detailEntity, true);
                    var entityBLL = new CommonNaturalBLL<CustomerRoleDetailEntity>();
                    entityBLL.SaveEntity(detailEntity, ""); ;
                }
                else
                {
                    detailEntity.ExamineStatus = data.PFPlusShowGoldWeightMark == 0 ? 0 : 2;
                    var entityBLL = new CommonNaturalBLL<CustomerRoleDetailEntity>();
                    entityBLL.SaveEntity(detailEntity, detailEntity.CustomerRoleDetailId); ;
                }
                res.Msg = "金重显示设置成功！";
            }
            catch (Exception ex)
            {
                // An error returns the text from CommonMethod.GetException and logs the request
                // through LogCommon rather than the WARN log.
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Modify, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }

        public ResValueEntity<int> ShopBaseGoldPrice()
        {
            ResValueEntity<int> res = new ResValueEntity<int>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Uses the same fixed role id as EditShopBaseGoldPrice, so this reads the
                // pricing-mode row that method writes.
                string SaleRateId = "C47F3272-4FB9-46D9-9FF9-7D96ABDAB321";
                CustomerRoleEntity result = new CustomerRoleBLL().GetEntity(SaleRateId);
                if (result == null)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "获取定价方式失败！";
                    return res;
                }

                CustomerRoleDetailBLL detailBLL = new CustomerRoleDetailBLL();
                CustomerRoleDetailEntity detailEntity = detailBLL.GetEntitysByField(t => t.StoreCustomerId == client.Data.CustomerId && t.CustomerRoleId == result.CustomerRoleId).FirstOrDefault();
                // When the customer has no row yet, one is created with StatusMark 1 and saved. A
                // first call therefore returns 1, and later calls return the stored mark.
                if (detailEntity == null)
                {
                    detailEntity = new CustomerRoleDetailEntity
                    {
                        StoreCustomerId = client.Data.CustomerId,
                        CustomerRoleId = SaleRateId,
                        CreateUserId = client.Data.UserId,
                        StatusMark = 1,
                        EnabledMark = 1,
                        DeleteMark = 0
                    };
                    detailEntity.CustomerRoleDetailId = Guid.NewGuid().ToString();
                    CommonMethod.Create(client.Data, ref detailEntity, true);
                    var entityBLL = new CommonNaturalBLL<CustomerRoleDetailEntity>();
                    entityBLL.SaveEntity(detailEntity, ""); ;
                }
                res.Code = EnumCode.Suc;
                res.Msg = "获取成功";
                // Returns the StatusMark of the found or newly created row as the current pricing
                // mode.
                res.Data = detailEntity.StatusMark;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Modify, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, "", "");
            }
            return res;
        }
        /// <summary>
        /// 修改定价方式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditShopBaseGoldPrice(ReqGetMailSaleRateModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Matches rows on the constant directly; the role row is not looked up here,
                // unlike in ShopBaseGoldPrice.
                string SaleRateId = "C47F3272-4FB9-46D9-9FF9-7D96ABDAB321";

                CustomerRoleDetailBLL detailBLL = new CustomerRoleDetailBLL();
                CustomerRoleDetailEntity detailEntity = detailBLL.GetEntitysByField(t => t.StoreCustomerId == client.Data.CustomerId && t.CustomerRoleId == SaleRateId).FirstOrDefault();
                // On first use the row is created with the requested StatusMark; otherwise only
                // StatusMark is updated on the existing row. Either way, the next
                // ShopBaseGoldPrice call returns the new mark.
                if (detailEntity == null)
                {
                    detailEntity = new CustomerRoleDetailEntity
                    {
                        StoreCustomerId = client.Data.CustomerId,
                        CustomerRoleId = SaleRateId,
                        CreateUserId = client.Data.UserId,
                        StatusMark = data.StatusMark,
                        EnabledMark = 1,
                        DeleteMark = 0
                    };
                    detailEntity.CustomerRoleDetailId = Guid.NewGuid().ToString();
                    CommonMethod.Create(client.Data, ref detailEntity, true);
                    var entityBLL = new CommonNaturalBLL<CustomerRoleDetailEntity>();
                    entityBLL.SaveEntity(detailEntity, ""); ;
                }
                else
                {
                    detailEntity.StatusMark = data.StatusMark;
                    var entityBLL = new CommonNaturalBLL<CustomerRoleDetailEntity>();
                    entityBLL.SaveEntity(detailEntity, detailEntity.CustomerRoleDetailId); ;
                }

                res.Code = EnumCode.Suc;
                res.Msg = "修改成功！";
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Modify, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }

        /// <summary>
        /// 获取定价设置列表 wcf拆借
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResGetWinPriceMechanismModel>> GetPriceMechanismSetList(ReqGetMailSaleRateModel data)
        {
            ResListEntity<List<ResGetWinPriceMechanismModel>> res = new ResListEntity<List<ResGetWinPriceMechanismModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ReqGetPriceMechanism _req = new ReqGetPriceMechanism();
                // A null request leaves the new request empty except for the header fields set
                // below.
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref _req);
                }
                ClientEntity user = TjCommon.GetUser(client);
                _req.UserId = user.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);

                var result = dataService.GetPriceMechanismSetList(_req);
                res.Data = null;
                if (result.Code == Code.Suc)
                {
                    // Converts the array to a list; RecordCount is then counted from that list.
                    res.Data = result.Data.ToList();
                    res.RecordCount = res.Data.Count();
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Search, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }

        /// <summary>
        /// 获取定价设置详情 wcf拆借
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResGetWinPriceMechanism>> GetPriceMechanism(ReqGetPriceMechanism data)
        {
            ResListEntity<List<ResGetWinPriceMechanism>> res = new ResListEntity<List<ResGetWinPriceMechanism>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // The caller's request object is used directly, so it must not be null, and its
                // header fields are overwritten before it is sent.
                ReqGetPriceMechanism _req = data;
                ClientEntity user = TjCommon.GetUser(client);
                _req.UserId = user.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);

                var result = dataService.GetPriceMechanism(_req);
                res.Data = null;
                if (result.Code == Code.Suc)
                {
                    res.Data = result.Data.ToList();
                    res.RecordCount = res.Data.Count();
                }
                res.Code = result.Code;
                res.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Search, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }

        public ResListEntity<List<SaleRateEditModel>> GetSaleRateModelList(ReqGetMailSaleRateModel data)
        {
            ResListEntity<List<SaleRateEditModel>> res = new ResListEntity<List<SaleRateEditModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ReqGetPriceMechanism _req = new ReqGetPriceMechanism();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref _req);
                }
                ClientEntity user = TjCommon.GetUser(client);
                _req.UserId = user.CustomerId;
                _req.Device = (int)EnumDevice.Store;
                _req.OnlineMark = user.Token;
                _req.Time = TjCommon.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);

                var resEntity = dataService.GetPriceMechanism(_req);
                // Collects the GoldTypeFeeId of every returned mechanism. These ids restrict the
                // rule query only when a PriceMechanismId was given. Data is read here before its
                // code is checked.
                List<string> GoldTypeFeeIds = resEntity.Data.Select(t => t.GoldTypeFeeId).ToList();

                // The filter starts as always-true and gains conditions step by step: enabled
                // rules of this customer, then, when a PriceMechanismId is given, only the fee
                // types returned above.
                var expression = LinqExtensions.True<ClientSaleRateEntity>();
                expression = expression.And(t => t.EnabledMark == 1 && t.StoreCustomerId == user.CustomerId);
                if (!data.PriceMechanismId.IsEmpty())
                {
                    expression = expression.And(t => GoldTypeFeeIds.Contains(t.GoldTypeFeeId));
                }
                // A mode is required, but it is checked only after the remote call has been made;
                // without one the method returns an error with no data.
                int? StatusMark = 0;
                if (data.StatusMark != null)
                {
                    StatusMark = data.StatusMark;
                }
                else
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "加价模式不能为空！";
                    return res;
                }
                // Rules must use the requested gold price mode. The lambda captures the local
                // StatusMark, which holds the checked value at this point.
                expression = expression.And(t => t.UnitGoldPriceMode == StatusMark);
                var saleRateModels = new StoreClientSaleRateBLL().GetEntitysByField(expression).ToList();
                res.Data = null;
                // Rows are built only on success with at least one mechanism; otherwise Data stays
                // null while the code and message are passed on.
                if (resEntity.Code == Code.Suc && resEntity.Data.Count() > 0)
                {
                    var list1 = resEntity.Data.ToList();
                    var list = new List<SaleRateEditModel>();
                    foreach (var item in list1)
                    {
                        var saleRates = saleRateModels?.Where(t => t.GoldTypeFeeId == item.GoldTypeFeeId);
                        // A fee type with no matching rule gets a placeholder row only in mode 1,
                        // with the base price and a UnitGoldPrice of 0. In other modes it is left
                        // out.
                        if (saleRates == null || saleRates.Count() == 0)
                        {
                            if (StatusMark == 1)
                            {
                                SaleRateEditModel editModels = new SaleRateEditModel();
                                editModels.GoldTypeFeeId = item.GoldTypeFeeId;
                                editModels.GoldTypeName = item.GoldTypeName;
                                editModels.GoldTypeId = item.GoldTypeId;
                                editModels.UnitGoldPriceMode = StatusMark.Value;
                                // Base prices are rounded to one decimal place away from zero, so
                                // 402.25 becomes 402.3.
                                editModels.BaseGoldPrice =  Math.Round(item.BaseGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                                editModels.UnitGoldPrice = 0;
                                list.Add(editModels);
                            }
                            continue;
                        }
                        // Each matching rule becomes its own row, so a fee type with two rules
                        // appears twice. Type id and name come from the mechanism; the rest comes
                        // from the rule.
                        foreach (var saleRate in saleRates)
                        {
                            SaleRateEditModel editModels = new SaleRateEditModel();
                            CommonMethod.Mapper(saleRate, ref editModels);
                            editModels.BaseGoldPrice =  Math.Round(item.BaseGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                            editModels.UnitGoldPrice = Math.Round(saleRate.UnitGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                            editModels.GoldTypeId = item.GoldTypeId;
                            editModels.GoldTypeName = item.GoldTypeName;
                            // Surcharge tiers are loaded for each rule only when
                            // UnitAddFeeListMark is 1; otherwise UnitAddFeeList keeps whatever
                            // Mapper copied.
                            if (saleRate.UnitAddFeeListMark == 1)
                            {
                                var clientSaleRateAddFees = new StoreClientSaleRateAddFeeBLL().GetList(new { SaleRateId = saleRate.SaleRateId }.ToJson()).ToList();
                                var AddFeelist = new List<AddFeeModel>();
                                foreach (var add in clientSaleRateAddFees)
                                {
                                    // DeleteMark is the inverse of EnabledMark: an enabled tier
                                    // (1) gives 0, and any other value gives 1.
                                    AddFeeModel addFeeModel = new AddFeeModel
                                    {
                                        ProcessFeeName = add.ProcessFeeName,
                                        ProcessFeeStart = add.ProcessFeeStart.ToDouble(),
                                        ProcessFeeEnd = add.ProcessFeeEnd.ToDouble(),
                                        ProcessFee = add.ProcessFee.ToDouble(),
                                        SaleRateAddFeeId = add.SaleRateAddFeeId,
                                        DeleteMark = add.EnabledMark == 1 ? 0 : 1,
                                    };
                                    AddFeelist.Add(addFeeModel);
                                }
                                editModels.UnitAddFeeList = AddFeelist;
                            }
                            list.Add(editModels);
                        }
                    }
                    // Data holds one row per matching rule plus the placeholders, and RecordCount
                    // counts all of them.
                    res.Data = list;
                    res.RecordCount = list.Count();
                }
                res.Code = resEntity.Code;
                res.Msg = resEntity.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{data.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }

        /// <summary>
        /// 固定零售金加价模式列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<SaleRateEditModel>> GetFixedMailSaleRateList(ReqGetMailSaleRateModel data)
        {
            ResListEntity<List<SaleRateEditModel>> res = new ResListEntity<List<SaleRateEditModel>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ReqGetWinMailSaleRateList model = new ReqGetWinMailSaleRateList();
                // Mapper runs only when a request was passed. data is read again below, though, so
                // a null request ends in the catch block.
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref model);
                }
                ClientEntity user = TjCommon.GetUser(client);
                model.UserId = user.CustomerId;
                model.Device = (int)EnumDevice.Store;
                model.OnlineMark = user.Token;
                model.Time = TjCommon.Gettime("0", 6);
                model.VerId = "1";
                model.Sign = ValidateHelper.GetOutSign(model.Time, model.Device, model.UserId, model.VerId, model.OnlineMark);

                // A missing mode defaults to 2 and is written back into the caller's request. The
                // same value is sent as ShopBasePriceMark and used to filter rules.
                if (data.StatusMark == null)
                {
                    data.StatusMark = 2;//商城首页-直接设置,设置金价的时候传模式2
                }
                model.ShopBasePriceMark = data.StatusMark.ToInt();
                model.CategoryId = 2;//回收

                var resEntity = dataService.GetMailSaleRateList(model);
                res.Data = null;
                // The rule query runs only when the remote list is non-empty, unlike in
                // GetSaleRateModelList.
                if (resEntity.Code == Code.Suc && resEntity.Data.Count() > 0)
                {
                    var list1 = resEntity.Data.ToList();
                    var list = new List<SaleRateEditModel>();
                    List<string> GoldTypeFeeIds = resEntity.Data.Select(t => t.GoldTypeFeeId).ToList();

                    var expression = LinqExtensions.True<ClientSaleRateEntity>();
                    // Rules are filtered by the UserId just placed in the request, which is the
                    // verified customer's id.
                    expression = expression.And(t => t.EnabledMark == 1 && t.StoreCustomerId == model.UserId);
                    if (!data.PriceMechanismId.IsEmpty())
                    {
                        expression = expression.And(t => GoldTypeFeeIds.Contains(t.GoldTypeFeeId));
                    }
                    var statusMark = data.StatusMark;
                    expression = expression.And(t => t.UnitGoldPriceMode == statusMark);
                    IEnumerable<ClientSaleRateEntity> saleRateModels = new StoreClientSaleRateBLL().GetEntitysByField(expression);
                    foreach (var item in list1)
                    {
                        var saleRates = saleRateModels?.Where(t => t.GoldTypeFeeId == item.GoldTypeFeeId);
                        if (saleRates == null || saleRates.Count() == 0)
                        {
                            // Missing rules give placeholder rows only in mode 2. Here both prices
                            // come from the remote item, rounded to one decimal, instead of a
                            // UnitGoldPrice of 0.
                            if (statusMark == 2)
                            {
                                SaleRateEditModel editModels = new SaleRateEditModel();
                                editModels.GoldTypeFeeId = item.GoldTypeFeeId;
                                editModels.GoldTypeFeeName = item.GoldTypeFeeName;
                                editModels.UnitGoldPriceMode = item.UnitGoldPriceMode;
                                editModels.BaseGoldPrice = Math.Round(item.BaseGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                                editModels.UnitGoldPrice = Math.Round(item.UnitGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                                list.Add(editModels);
                            }
                            continue;
                        }
                        foreach (var saleRate in saleRates)
                        {
                            SaleRateEditModel editModels = new SaleRateEditModel();
                            CommonMethod.Mapper(saleRate, ref editModels);
                            editModels.BaseGoldPrice = Math.Round(item.BaseGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                            editModels.UnitGoldPrice = Math.Round(saleRate.UnitGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);
                            // Fee type id, name and mode are taken from the remote item after
                            // Mapper runs, so they overwrite any values copied from the rule.
                            editModels.GoldTypeFeeId = item.GoldTypeFeeId;
                            editModels.GoldTypeFeeName = item.GoldTypeFeeName;
                            editModels.UnitGoldPriceMode = item.UnitGoldPriceMode;
                            if (saleRate.UnitAddFeeListMark == 1)
                            {
                                var clientSaleRateAddFees = new StoreClientSaleRateAddFeeBLL().GetList(new { SaleRateId = saleRate.SaleRateId }.ToJson()).ToList();
                                var AddFeelist = new List<AddFeeModel>();
                                foreach (var add in clientSaleRateAddFees)
                                {
                                    AddFeeModel addFeeModel = new AddFeeModel
                                    {
                                        ProcessFeeName = add.ProcessFeeName,
                                        ProcessFeeStart = add.ProcessFeeStart.ToDouble(),
                                        ProcessFeeEnd = add.ProcessFeeEnd.ToDouble(),
                                        ProcessFee = add.ProcessFee.ToDouble(),
                                        SaleRateAddFeeId = add.SaleRateAddFeeId,
                                        DeleteMark = add.EnabledMark == 1 ? 0 : 1,
                                    };
                                    AddFeelist.Add(addFeeModel);
                                }
                                editModels.UnitAddFeeList = AddFeelist;
                            }
                            list.Add(editModels);
                        }
                    }
                    res.Data = list;
                    res.RecordCount = list.Count();
                }
                res.Code = resEntity.Code;
                res.Msg = resEntity.Msg;
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Search, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }



        /// <summary>
        /// 获取零售金加价模式详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<SaleRateEditModel> GetMailSaleRateModel(ReqGetMailSaleRateModel data)
        {
            ResEntity<SaleRateEditModel> res = new ResEntity<SaleRateEditModel>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientSaleRateEntity model = null;
                SaleRateEditModel resModel = new SaleRateEditModel();
                // Without a SaleRateId, or when no rule has that id, an empty model is returned
                // with the response's initial code and no message.
                if (!data.SaleRateId.IsEmpty())
                {
                    model = new StoreClientSaleRateBLL().GetEntity(data.SaleRateId);
                }
                if (model == null)
                {
                    res.Data = resModel;
                    return res;
                }
                var addFeeList = new StoreClientSaleRateAddFeeBLL().GetList(new { SaleRateId = model.SaleRateId }.ToJson()).ToList();
                CommonMethod.Mapper(model, ref resModel);
                // The tiers are filtered by SaleRateId again after loading. Unlike the list
                // methods, DeleteMark is not filled in here.
                var AddFeelist = addFeeList.Where(x => x.SaleRateId == resModel.SaleRateId);
                var iseList = new List<AddFeeModel>();
                foreach (var item in AddFeelist)
                {
                    AddFeeModel addFeeModel = new AddFeeModel()
                    {
                        ProcessFeeName = item.ProcessFeeName,
                        ProcessFeeStart = item.ProcessFeeStart.ToDouble(),
                        ProcessFeeEnd = item.ProcessFeeEnd.ToDouble(),
                        ProcessFee = item.ProcessFee.ToDouble(),
                        SaleRateAddFeeId = item.SaleRateAddFeeId
                    };
                    iseList.Add(addFeeModel);
                }
                resModel.UnitAddFeeList = iseList;
                resModel.UnitGoldPrice = Math.Round(model.UnitGoldPrice.ToDouble(), 1, MidpointRounding.AwayFromZero);

                // The base price comes from GetGoldPrice, using the entry whose GoldName equals
                // the rule's GoldTypeFeeId; because client is already set, GetGoldPrice reuses it.
                // If that call returns no Data or no name matches, these lines throw and the catch
                // block returns the exception text.
                var goldPrice = GetGoldPrice(new WcfBaseEntity()).Data.FirstOrDefault(t => t.GoldName == model.GoldTypeFeeId);
                resModel.BaseGoldPrice = Math.Round(goldPrice.Price.ToDouble(), 1, MidpointRounding.AwayFromZero);

                res.Data = resModel;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Query, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }

        /// <summary>
        /// 零售金加价模式修改 wcf拆借
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> SaleRateEdit(ReqSaleRateEdit data)
        {
            ResValueEntity<string> res = new ResValueEntity<string>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Suc)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // A null list is rejected. An empty list passes, saves nothing and still reports
                // success.
                if (data.SaleRateModelList == null)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "价格体系数组不能为空！";
                    return res;
                }
                List<string> SaleRateIds = data.SaleRateModelList.Select(t => t.SaleRateId).ToList();
                // Existing rules with the submitted ids are loaded once. If any of them belongs to
                // another customer, the whole batch is rejected before anything is saved.
                var clientsaleRateEntityList = new StoreClientSaleRateBLL().GetEntitysByField(t => SaleRateIds.Contains(t.SaleRateId));
                if (clientsaleRateEntityList.Any(t => t.StoreCustomerId != client.Data.CustomerId))
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "金价配置修改请求数据异常";
                    return res;
                }
                foreach (var saleRateEditModel in data.SaleRateModelList)
                {
                    // Validation runs per item inside the loop, so items before a failing one have
                    // already been saved by SaveSaleRateModel when the error is returned.
                    if (saleRateEditModel.GoldTypeFeeId.IsEmpty())
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "价格体系类型不能为空！";
                        return res;
                    }
                    if (saleRateEditModel.SaleRateType == 0)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "工费加价模式不能为空！";
                        return res;
                    }
                    if (saleRateEditModel.UnitGoldPriceMode == 0)
                    {
                        res.Code = EnumCode.Error;
                        res.Msg = "金价加价模式不能为空！";
                        return res;
                    }

                    StoreClientSaleRateBLL clientSaleRateBLL = new StoreClientSaleRateBLL();
                    // An existing rule is reused only when id, fee type and gold price mode all
                    // match. Submitting an existing id with a different mode therefore takes the
                    // new-rule branch.
                    ClientSaleRateEntity saleRateEntity = clientsaleRateEntityList.FirstOrDefault(t => t.SaleRateId == saleRateEditModel.SaleRateId && t.GoldTypeFeeId == saleRateEditModel.GoldTypeFeeId && t.UnitGoldPriceMode == saleRateEditModel.UnitGoldPriceMode);
                    if (saleRateEntity != null)
                    {
                        // For a match, Mapper copies the submitted fields onto the loaded entity,
                        // and the creation defaults below are not applied.
                        CommonMethod.Mapper(saleRateEditModel, ref saleRateEntity);
                    }
                    else
                    {
                        // A new rule is created for the calling customer with category 1, enabled,
                        // and without a surcharge list until tiers are supplied below.
                        saleRateEntity = new ClientSaleRateEntity
                        {
                            CategoryId = 1,
                            StoreCustomerId = client.Data.CustomerId,
                            EnabledMark = 1,
                            GoldTypeFeeId = saleRateEditModel.GoldTypeFeeId,
                            CreateDate = DateTime.Now,
                            SaleRateType = saleRateEditModel.SaleRateType,
                            UnitGoldPriceMode = saleRateEditModel.UnitGoldPriceMode,
                            UnitGoldPrice = saleRateEditModel.UnitGoldPrice.ToDecimal(),
                            UnitAddFeeListMark = 0,//不存表无加价模式，它存表是根据SaleRateId关联
                            SaleRateId = saleRateEditModel.SaleRateId,
                            UseMode=2//2023.05.12新增必传字段区分自定义系数和直接设置适用门店
                        };
                        // Only the field for the surcharge type is set: type 2 stores UnitRate,
                        // type 1 stores UnitFee, and other types store neither.
                        if (saleRateEntity.SaleRateType == 2)
                        {
                            saleRateEntity.UnitRate = saleRateEditModel.UnitRate.ToDecimal();
                        }
                        else if (saleRateEntity.SaleRateType == 1)
                        {
                            saleRateEntity.UnitFee = saleRateEditModel.UnitFee.ToDecimal();
                        }
                        saleRateEntity.RebateB = saleRateEditModel.RebateB.ToDecimal();
                        saleRateEntity.RebateC = saleRateEditModel.RebateC.ToDecimal();
                    }

                    var AddFeelis = new List<ClientSaleRateAddFeeEntity>();
                    // Tiers are converted with EnabledMark as the inverse of DeleteMark, and a
                    // null tier id becomes an empty string. The rule's mark is set to 1 only when
                    // at least one tier is supplied.
                    if (saleRateEditModel.UnitAddFeeList != null && saleRateEditModel.UnitAddFeeList.Count() > 0)
                    {
                        foreach (var fee in saleRateEditModel.UnitAddFeeList)
                        {
                            ClientSaleRateAddFeeEntity addFeeEntity = new ClientSaleRateAddFeeEntity
                            {
                                EnabledMark = fee.DeleteMark == 1 ? 0 : 1,
                                ProcessFeeName = fee.ProcessFeeName,
                                ProcessFeeStart = fee.ProcessFeeStart.ToDecimal(),
                                ProcessFeeEnd = fee.ProcessFeeEnd.ToDecimal(),
                                ProcessFee = fee.ProcessFee.ToDecimal(),
                                SaleRateAddFeeId = fee.SaleRateAddFeeId ?? ""
                            };
                            AddFeelis.Add(addFeeEntity);
                        }
                        saleRateEntity.UnitAddFeeListMark = 1;
                    }
                    // Each item's rule and its tiers are saved together, in one call per item.
                    clientSaleRateBLL.SaveSaleRateModel(saleRateEntity, AddFeelis);
                }
                res.Code = EnumCode.Suc;
                res.Msg = "修改成功！";
            }
            catch (Exception ex)
            {
                res.Code = EnumCode.Exc;
                res.Msg = CommonMethod.GetException(ex);
                // The message is cut at the first Chinese full stop, so "A。B" becomes "A". A
                // message that starts with it, or has none, is kept whole.
                if (res.Msg.IndexOf("。") > 0)
                {
                    res.Msg = res.Msg.Substring(0, res.Msg.IndexOf("。"));
                }
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Modify, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson(), "");
            }
            return res;
        }

        /// <summary>
        /// 推送mq消息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
		public ResEntity PushAppMsg(ReqMqMsgModel data)
        {
            ResEntity res = new ResEntity();
            client = new VerificationHelp().Verification();
            // Only an invalid or expired token stops the push; other non-success verification
            // codes still go ahead.
            if (client.Code == EnumCode.TokenInvalid || client.Code == EnumCode.Expired)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // An empty request returns with only a message; the code keeps the value it had
                // when the response was constructed.
                if (data.IsEmpty())
                {
                    res.Msg = "请求对象为空";
                    return res;
                }
                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                zJCommonInfo.PushMqMsg(data);
                res.Msg = "推送成功";
            }
            catch (Exception ex)
            {
                res.Error(ex, "");
                res.Msg = "推送失败！";
            }
            return res;
        }

        /// <summary>
        /// 账号注册v2
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity RegisterAccountRegV2(ReqAccountRegisterEntity data)
        {
            ResEntity res = new ResEntity();
            // When logging is on, only the mobile number, user name and brand are logged, never
            // the passwords. The null-conditional reads keep a null request from failing here.
            if (IsLog == "true")
                LogCommon.GetRequestJson((int)LogType.Add, OperationType.Add, new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, new { Mobile = data?.Mobile, UserName = data?.UserName, ShopBrandName = data?.ShopBrandName }.ToJson());
            client = new VerificationHelp().Verification();
            // Only TokenInvalid stops registration here, so callers with other verification codes
            // can still register.
            if (client.Code == EnumCode.TokenInvalid)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // A null request throws on this line, and the catch block reports it. The checks
                // below run in order and return the first failure's message.
                ReqCheckMobileEntity reqCheckMobile = data.ReqCheckMobileEntity;
                if (reqCheckMobile == null)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "验证参数为空";
                    return res;
                }
                if (string.IsNullOrEmpty(data.PasswordTwo))
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "确认密码不能为空。";
                    return res;
                }
                if (data.PasswordTwo != data.LoginPassword)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "密码和确认密码不一致！";
                    return res;
                }
                if (!data.Mobile.IsValidPhoneAndMobile())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "请输入正确手机号";
                    return res;
                }
                if (reqCheckMobile.VerifyType.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "短信模板不能为空";
                    return res;
                }
                if (reqCheckMobile.Code.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "验证码不能为空";
                    return res;
                }
                if (data.Mobile.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "手机号不能为空";
                    return res;
                }
                if (data.UserName.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "姓名不能为空";
                    return res;
                }
                if (data.ShopBrandName.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "品牌名称不能为空";
                    return res;
                }
                if (data.Province.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "省份不能为空";
                    return res;
                }
                // The SMS code is looked up under "ws_" followed by the mobile number and the
                // template type, so mobile M and type T give "ws_MT". A missing entry counts as
                // expired, and the comparison with the submitted code is exact.
                var resMsg = redisCache.GetCache<string>("ws_" + data.Mobile + reqCheckMobile.VerifyType);
                if (resMsg.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "验证码已过期";
                    return res;
                }
                if (reqCheckMobile.Code != resMsg)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "验证码错误";
                    return res;
                }
                res.Msg = "验证通过";

                // The local registration record is prepared here but saved only after the remote
                // registration succeeds, so a remote failure stores nothing locally.
                AccountRegEntity account = new AccountRegEntity();
                CommonMethod.Mapper(data, ref account);
                account.AppId = Config.GetValue("AppId") ?? "YOUR_APP_ID";
                account.UserLoginName = account.Mobile;
                account.UserLoginPassword = data.LoginPassword ?? data.Mobile.Substring(data.Mobile.Length - 6, 6);
                account.CheckMark = 2;
                account.Create();


                ReqAccountRegistrationData _req = new ReqAccountRegistrationData();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref _req);
                }
                // The remote request takes its UserId from the submitted AccountRegId and has no
                // token, so the signature is computed with a null OnlineMark.
                _req.UserId = data.AccountRegId;
                _req.Device = 21;
                _req.OnlineMark = null;
                _req.Time = Time.Gettime("0", 6);
                _req.VerId = "1";
                _req.Sign = ValidateHelper.GetOutSign(_req.Time, _req.Device, _req.UserId, _req.VerId, _req.OnlineMark);

                _req.Rfrom = "StoreReg";
                _req.RealName = data.UserName;
                _req.Password = data.LoginPassword.IsEmpty() ? data.Mobile.Substring(data.Mobile.Length - 6, 6) : data.LoginPassword;
                // The referrer is ParameterA when given; otherwise it comes from config, with a
                // fixed fallback when config has no value.
                if (data.ParameterA.IsEmpty())
                {
                    _req.ReferrerId = Config.GetValue("ReferrerId") ?? "8BW2B";
                }
                else
                {
                    _req.ReferrerId = data.ParameterA;
                }
                // Registration on the remote service comes first; a failure returns the remote
                // message with an error code.
                var result = dataService.AccountRegForVirtual(_req);
                if (result.Code != Code.Suc)
                {
                    res.Code = EnumCode.Error;
                    res.Msg = result.Msg;
                    return res;
                }
                ClientCustomerMainBLL bLL = new ClientCustomerMainBLL();
                // The value returned by the remote service is passed on as a string, and the local
                // record is then saved under a new GUID.
                bLL.TranceToStomStore(result.Data.ToString());
                account.AccountRegId = Guid.NewGuid().ToString();
                new CommonNaturalBLL<AccountRegEntity>().SaveEntity(account, "");
                res.Msg = "账号注册成功！";
                res.Code = EnumCode.Suc;
            }
            catch (Exception ex)
            {
                res.Error(ex, "");
                Utils.WriteLog("WARN", new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, $"{new { Mobile = data?.Mobile, UserName = data?.UserName, ShopBrandName = data?.ShopBrandName }.ToJson()}；ErrMsg={ex.Message}");
            }
            return res;
        }



        /// <summary>
        /// 获取地址转文本工具
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResConsumerShippingAddress> GetRevisedAddress(ReqGetRevisedAddress data)
        {
            ResEntity<ResConsumerShippingAddress> res = new ResEntity<ResConsumerShippingAddress>();
            client = new VerificationHelp().Verification();
            if (client.Code == EnumCode.TokenInvalid)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Text is required; the rest of the request is not used.
                if (data.Text.IsEmpty())
                {
                    res.Code = EnumCode.Error;
                    res.Msg = "文本不能为空";
                    return res;
                }
                // When the parser returns null, Data stays null and the response keeps its initial
                // code with no message.
                var result = OrderPrintService.GetRevisedAddress(data.Text);
                if (result != null)
                {
                    // City and province lose every 市 or 省 character, so 广东省 becomes 广东, and an
                    // empty county becomes a single space. A null city or province throws in
                    // Replace and ends in the catch block.
                    res.Data = new ResConsumerShippingAddress
                    {
                        AcceptAddress = result.detail,
                        AcceptCity = result.city.Replace("市", ""),
                        AcceptCounty = result.county.IsEmpty() ? " " : result.county,
                        AcceptMobile = result.phonenum,
                        AcceptName = result.person,
                        AcceptProvince = result.province.Replace("省", ""),
                        AcceptStreet = result.town,
                    };
                }
            }
            catch (Exception ex)
            {
                res.Error(ex, "");
                res.Msg = "数据异常，请确认数据无误后重试！";
            }
            return res;
        }


    }
}
