/*
 * Returns a customer's product-browsing history in three ways, all built on the class's shared
 * client field. Each method first verifies the request headers through VerificationHelp and
 * returns at once if that fails. It then times the work with a stopwatch and turns any exception
 * into an error response that carries the request as JSON. GetBrowseProductData1 filters and pages
 * CustomerApiLog rows, then fetches the referenced products through ZJDataInfoV2.ProductList and
 * pairs each row with its product. GetBrowseProductData hands the customer id to ZJDataInfoV2 and
 * sorts what comes back, while GetBrowseHistory delegates to CustomerApiLogBLL.GetBrowseHistory.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using static Learun.Util.Common.CommonMethod;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        #region 浏览商品历史新增接口 GetBrowseProductData1
        /// <summary>
        /// 浏览商品历史新增接口
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResStoreProductList>> GetBrowseProductData1(ReqBrowseProduct data)
        {
            // The response is created before verification so that the failed-header path can fill
            // and return it.
            ResListEntity<List<ResStoreProductList>> res = new ResListEntity<List<ResStoreProductList>>().Create();

            //returnhead处理
            client = new VerificationHelp().Verification();
            //判断头信息是否正确 不成功则返回错误信息
            if (client.Code != EnumCode.成功) { res.Error(client); return res; }
            //请求开始时间
            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                //请求对象转换
                ReqProductList reqProductList = new ReqProductList();

                // The user resolved from the verified client supplies the CustomerId that scopes
                // every log filter below.
                ClientEntity User = TjCommon.GetUser(client);

                // The predicate starts as always-true and is narrowed with And; the first clause
                // limits rows to the caller's customer.
                var expression = LinqExtensions.True<CustomerApiLogEntity>();
                expression = expression.And(t=>t.CustomerId==User.CustomerId);

                #region 条件
                // Category is kept only when its text occurs in "1,2", and otherwise, including
                // null, is forced to 1. For example, Category 2 gives "2", which is kept, while
                // Category 5 is reset to 1.
                if (data.Category!=null&& "1,2".Contains(data.Category.ToString()))
                {
                   
                }
                else
                {
                    data.Category = 1;//默认
                }

                if (data.Category==1)
                {
                    // For category 1, the visitor is matched by StoreCustomerId.
                    expression = expression.And(t => t.Category == data.Category);

                    if (data.VisitorId.IsNotEmpty())
                    {
                        expression = expression.And(t => t.StoreCustomerId == data.VisitorId);
                    }
                } else if(data.Category == 2)
                {

                    // Category 2 rows must have a non-empty WechatId, and the visitor filter below
                    // compares VisitorId with WechatId instead of StoreCustomerId.
                    expression = expression.And(t => t.Category == data.Category&&t.WechatId!=null&& t.WechatId!="");

                    if (data.VisitorId.IsNotEmpty())
                    {
                        expression = expression.And(t => t.WechatId == data.VisitorId);
                    }
                }

                //开始和结束时间
                if (data.StartDate.IsNotEmpty() && data.EndDate.IsNotEmpty())
                {
                    // An explicit start and end pair takes precedence over DateType. Both bounds
                    // are exclusive.
                    var end = data.EndDate.ToString().ToDate();
                    var start = data.StartDate.ToString().ToDate();
                    expression = expression.And(t => t.CreateDate < end && t.CreateDate > start);
                }
                else if (data.DateType.IsNotEmpty())
                //时间类型 1今天，2最近七天，3最近一月，4最近半年，5最近12月
                {
                    // The default start is midnight six days ago, which applies when DateType is
                    // outside 1 to 5.
                    DateTime start = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                    switch (data.DateType)
                    {
                        case 1:
                            start = DateTime.Now.ToString("yyyy-MM-dd").ToDate();
                            break;
                        case 2:
                            start = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                            break;
                        case 3:
                            // For example, on the 15th of a month, case 3 starts at midnight on
                            // the 16th of the previous month.
                            start = DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                            break;
                        case 4:
                            start = DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                            break;
                        case 5:
                            start = DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                            break;
                    }
                    // The upper bound is the current time when the query is built, and the start
                    // is exclusive.
                    expression = expression.And(t => t.CreateDate <= DateTime.Now && t.CreateDate > start);
                }
                #endregion

                #region 分页
                // Pagination may be null when the request has none; when it exists without a sort
                // field, rows are ordered by CreateDate.
                Pagination pagination = ConvertObject.ComparePage(data.Pagination);
                if (pagination != null && pagination.sidx.IsEmpty()) { pagination.sidx = "CreateDate"; }
                // The records value on this pagination object is read later as the total count.
                var logInfo= new CustomerApiLogBLL().GetEntitysByField(expression, pagination).ToList();
                #endregion

                List<string> productIdList = null;
                if (data.ShowType == 1)
                {
                    // Repeated KeyData values are collapsed, so a product viewed twice is fetched
                    // once but still appears once per log row below.
                    productIdList = logInfo.Select(t => t.KeyData).Distinct().ToList();
                }else
                {
                    productIdList = logInfo.Select(t => t.KeyData).Distinct().ToList();
                }
                // With no ids, the method returns code 0 and null data without calling ProductList
                // and without setting Costtime.
                if (productIdList == null || productIdList.Count() == 0)
                {
                    res.Code = 0;
                    res.Data = null;
                    return res;
                }

                reqProductList.ProductSearch = new ProductSearch()
                {
                    ProductId=productIdList,
                    Platform=1
                };
                ToolEntity.Common.Pagination p = new ToolEntity.Common.Pagination();
                CommonMethod.Mapper(data.Pagination, ref p);
                // With no pagination, ProductList is asked for every listed id, because paging
                // already happened on the log rows.
                reqProductList.Pagination = null;//分页信息已在日志查询中处理
                var response = new ZJDataInfoV2(client).ProductList(reqProductList);

                res.Data = null;
                res.Msg = response.Msg;
                res.Code = response.Code;

                // On failure, the response keeps ProductList's message and code with null data.
                if (response.Code != EnumCode.成功)
                {
                    return res;
                }

                if (response.Code == EnumCode.成功)
                {
                    var winProductList = new List<ResStoreProductList>();
                    var winProduct = response.Data;
                    // The loop walks the log rows, not the products, so order and repeats follow
                    // the paged log. Rows whose product was not returned are dropped, so Data can
                    // be shorter than the page.
                    foreach (var item in logInfo)
                    {
                        var product = new ResStoreProductList();
                        product.WinProduct = winProduct.FirstOrDefault(t => t.ProductId==item.KeyData);
                        product.CreateDate = item.CreateDate.ToString(); 
                        if(product.WinProduct !=null)
                        {
                            winProductList.Add(product);
                        }
                    }
                    res.Data = winProductList;
                    // The total comes from the log pagination when paging was requested, otherwise
                    // from the product response.
                    res.RecordCount = pagination != null ? pagination.records : response.RecordCount;
                }

                res.Msg = response.Msg;
                res.Code = response.Code;
                res.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                // The request is serialized into the error message so the failing input can be
                // seen.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
        #region 浏览商品历史新增接口 GetBrowseProductData
        /// <summary>
        /// 浏览商品历史新增接口
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResStoreProductList>> GetBrowseProductData(ReqBrowseProduct data)
        {
            ResListEntity<List<ResStoreProductList>> res = new ResListEntity<List<ResStoreProductList>>().Create();

            //returnhead处理
            client = new VerificationHelp().Verification();
            //判断头信息是否正确 不成功则返回错误信息
            if (client.Code != EnumCode.成功) { res.Error(client); return res; }
            //请求开始时间
            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                //请求对象转换
                ReqProductList reqProductList = new ReqProductList();

                ClientEntity User = TjCommon.GetUser(client);

                #region 条件
                // Category is normalized the same way as above, and data is later passed whole to
                // ProductList.
                if (data.Category != null && "1,2".Contains(data.Category.ToString()))
                {

                }
                else
                {
                    data.Category = 1;//默认
                }

                if (data.WechatId.IsNotEmpty())
                {
                    ClientCustomerClerkBLL clientCustomerClerkBLL = new ClientCustomerClerkBLL();
                    // The WeChat id and customer id are used to look up a clerk record, and only
                    // the first match matters.
                    var exisit = clientCustomerClerkBLL.GetWcfPageList(null, new WechatCustomerQuery<string, string>(data.WechatId, User.CustomerId).ToJson()).FirstOrDefault();
                    // With no clerk record, the call stops with an error before any product query.
                    if (exisit.IsEmpty())
                    {
                        res.Code = EnumCode.错误;
                        res.Msg = "用户非顾问，无法获取会员访问信息!";
                        res.Costtime = CommonHelper.TimerEnd(stopwatch);
                        res.Data = null;
                        return res;
                    }

                }

                #endregion

                // No product ids are given here; the search is scoped by customer id on platform
                // 1.
                reqProductList.ProductSearch =new ProductSearch() {
                    Platform = 1,//小程序
                    CustomerId = User.CustomerId
                };

                ToolEntity.Common.Pagination p = new ToolEntity.Common.Pagination();
                CommonMethod.Mapper(data.Pagination, ref p);
                // When the mapped pagination lacks a sort field, CreateDate is used.
                if (p != null && p.Sidx.IsEmpty())
                {
                    p.Sidx = "CreateDate";
                }
                // Pagination is forwarded only when the request carried one.
                reqProductList.Pagination = data.Pagination == null ? null : p;//分页信息
                // This overload also receives the client and the full request, which carry the
                // filters not set on ProductSearch.
                var response = new ZJDataInfoV2(client).ProductList(reqProductList, client, data);

                res.Data = null;
                res.Msg = response.Msg;
                res.Code = response.Code;

                if (response.Code != EnumCode.成功)
                {
                    return res;
                }

                if (response.Code == EnumCode.成功)
                {
                    List<ResStoreProductList> list = new List<ResStoreProductList>();
                    foreach (var item in response.Data)
                    {
                        var m = new ResStoreProductList();
                        m.WinProduct = item;
                        // The history timestamp is taken from the product record's own CreateDate.
                        m.CreateDate = m.WinProduct.CreateDate.ToString();
                        list.Add(m);
                    }

                    // Sorting happens after paging, so it only reorders the current page, newest
                    // first, by parsed date.
                    res.Data = list.OrderByDescending(t => t.CreateDate.ToDate()).ToList();
                    // The total is the count reported by ProductList, not the length of this page.
                    res.RecordCount = response.RecordCount;
                }

                res.Msg = response.Msg;
                res.Code = response.Code;
                res.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

        #region 获取浏览历史 GetBrowseHistory
        /// <summary>
        ///  获取浏览历史
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResBrowseHistory>> GetBrowseHistory(ReqBrowseProduct data)
        {
            ResListEntity<List<ResBrowseHistory>> res = new ResListEntity<List<ResBrowseHistory>>().Create();

            //returnhead处理
            client = new VerificationHelp().Verification();
            //判断头信息是否正确 不成功则返回错误信息
            if (client.Code != EnumCode.成功) { res.Error(client); return res; }
            //请求开始时间
            Stopwatch stopwatch = CommonHelper.TimerStart();

            try
            {
                ClientEntity User = TjCommon.GetUser(client);
                // Any CustomerId sent in the request is overwritten with the verified user's, so
                // the query is scoped to the caller.
                data.CustomerId = User.CustomerId;


                Pagination pagination = ConvertObject.ComparePage(data.Pagination);
                var list = new CustomerApiLogBLL().GetBrowseHistory(data, pagination).ToList();
                res.Data = list;
                // With paging, the total is the pagination records value; without it, the total is
                // the number of rows returned.
                res.RecordCount = pagination != null ? pagination.records : list.Count();
                res.Code = EnumCode.成功;
                res.Costtime = CommonHelper.TimerEnd(stopwatch);
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
    }
}
