/*
 * Serves three browse queries for the calling store customer, and each one first verifies the
 * caller into the shared client field, which later calls read for the user and the product
 * service. GetBrowseProductData1 filters API log rows by customer, category, visitor and date,
 * collects the product ids they refer to, fetches those products and pairs each log row with its
 * product. GetBrowseProductData asks the product service directly for the customer's products,
 * after checking that any given WechatId belongs to a clerk. GetBrowseHistory hands the request,
 * scoped to the caller's customer, to the log business layer.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {
        /// <summary>
        /// 获取高浏览商品统计-最新版本
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResStoreProductList>> GetBrowseProductData1(ReqBrowseProduct data)
        {
            var _Res = new ResListEntity<List<ResStoreProductList>>().Create();

            // Verification fills the class-level client field rather than a local, and the user
            // lookup and ZJDataInfo below both read it; a failed check returns its error before
            // any timing starts.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Sucess)
            {
                _Res.Error(client);
                return _Res;
            }
            var tt = CommonHelper.TimerStart();
            try
            {
                var _productList = new ReqProductList()
                {
                };
                var user = TjCommon.GetUser(client);
                // The filter starts as an always-true expression, and each And call narrows it, so
                // every query is limited to the caller's own customer.
                var _WcfByNewsWhere = LinqExtensions.True<CustomerApiLogEntity>();
                _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.CustomerId == user.CustomerId);

                Pagination newsPagination = null;
                List<CustomerApiLogEntity> _tj;
                List<string> _KeyDate;
                // 搜索条件切换
                if (data.Category == null || !"1,2".Contains(data.Category.ToString()))
                    data.Category = 1;
                // Category 1 matches visitors by StoreCustomerId, while category 2 keeps only rows
                // with a non-empty WechatId and matches visitors by that id.
                if (data.Category == 1)
                {
                    _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.Category == data.Category);
                    if (data.VisitorId.IsNotEmpty())
                    {
                        _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.StoreCustomerId == data.VisitorId);
                    }
                }
                else if (data.Category == 2)
                {
                    _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.Category == data.Category && t.WechatId != null && t.WechatId != "");
                    if (data.VisitorId.IsNotEmpty())
                    {
                        _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.WechatId == data.VisitorId);
                    }
                }

                // An explicit range takes priority over DateType, and both ends are exclusive, so
                // rows stamped exactly at the start or end are left out.
                if (data.StartDate.IsNotEmpty() && data.EndDate.IsNotEmpty())
                {
                    var _EndDate = data.EndDate.ToString().ToDate();
                    var _StartDate = data.StartDate.ToString().ToDate();
                    _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.CreateDate < (_EndDate) && t.CreateDate > (_StartDate));
                }
                else if (data.DateType.IsNotEmpty())
                {
                    // This default equals case 2, so any DateType outside 1 to 5 gives a seven-day
                    // window.
                    var _d = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                    switch (data.DateType)
                    {
                        case 1:
                            // Today's date at midnight, so with the strict greater-than below only
                            // entries after midnight today match.
                            _d = DateTime.Now.ToString("yyyy-MM-dd").ToDate();
                            break;

                        case 2:
                            _d = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                            break;

                        case 3:
                            // If today is the 15th, the cut-off is midnight of the 16th of the
                            // previous month, which gives about one month that includes today.
                            _d = DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                            break;

                        case 4:
                            _d = DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                            break;

                        case 5:
                            _d = DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                            break;
                    }
                    // The upper bound is the current time, so entries stamped later than now are
                    // excluded.
                    _WcfByNewsWhere = _WcfByNewsWhere.And(t => t.CreateDate <= DateTime.Now && t.CreateDate > _d);
                }

                // When paging is requested and no sort column is given, the log query sorts by
                // CreateDate.
                newsPagination = data.Pagination.ComparePage();
                if (newsPagination != null)
                {
                    if (newsPagination.sidx.IsEmpty())
                    {
                        newsPagination.sidx = "CreateDate";
                    }
                }

                // Paging is applied to the log rows, so one page holds log rows, not distinct
                // products.
                _tj = new CustomerApiLogBLL().GetEntitysByField(_WcfByNewsWhere, newsPagination).ToList();
                // KeyData holds the product id, and duplicates are removed so that each product is
                // requested once.
                _KeyDate = _tj.Select(t => t.KeyData).Distinct().ToList();
                // An empty page counts as success with null Data, and Costtime is not set.
                if (_KeyDate == null || (_KeyDate.Count() == 0))
                {
                    _Res.Code = EnumCode.Sucess;
                    _Res.Data = null;
                    return _Res;
                }
                _productList = new ReqProductList()
                {
                    ProductSearch = new ProductSearch()
                    {
                        ProductId = _KeyDate,
                        Platform = 1
                    }
                };
                var _pageByWcfList = new ToolEntity.Common.Pagination();
                data.Pagination.Mapper(ref _pageByWcfList);
                // The product request is left unpaged, because the ids already come from one page
                // of logs.
                _productList.Pagination = null;

                // 浏览量最多的数据
                var _Res2 = new ZJDataInfo(client).ProductList(_productList);
                _Res.Data = null;//此行用户发布使用不能删除

                _Res.Msg = _Res2.Msg;
                _Res.Code = _Res2.Code;
                if (_Res2.Code != EnumCode.Sucess)
                    return _Res;
                if (_Res2.Code == EnumCode.Sucess)
                {
                    var _newData = new List<ResStoreProductList>();

                    var _ProductList = _Res2.Data;
                    // The loop runs over log rows rather than distinct ids, so a product viewed
                    // three times appears three times, each with that view's time, and logs whose
                    // product the service did not return are dropped.
                    foreach (var item in _tj)
                    {
                        var _WinProduct = new ResStoreProductList();
                        _WinProduct.WinProduct = _ProductList.FirstOrDefault(t => t.ProductId == item.KeyData);
                        _WinProduct.CreateDate = item.CreateDate.ToString();
                        if (_WinProduct.WinProduct != null)
                            _newData.Add(_WinProduct);
                    }
                    _Res.Data = _newData;
                    // When paging is used, the count comes from the log pagination's records,
                    // otherwise from the product service's count.
                    _Res.RecordCount = newsPagination != null ? newsPagination.records : _Res2.RecordCount;
                }
                _Res.Msg = _Res2.Msg;
                _Res.Code = _Res2.Code;
                _Res.Costtime = CommonHelper.TimerEnd(tt);
            }
            catch (Exception err)
            {
                // The error message carries the request as JSON and the method name, so a failure
                // can be replayed.
                _Res.Error(new Exception(err.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return _Res;
        }

        /// <summary>
        /// 获取高浏览商品统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResStoreProductList>> GetBrowseProductData(ReqBrowseProduct data)
        {
            var _Res = new ResListEntity<List<ResStoreProductList>>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Sucess)
            {
                _Res.Error(client);
                return _Res;
            }
            var tt = CommonHelper.TimerStart();
            try
            {
                var _productList = new ReqProductList()
                {
                };
                // 搜索条件切换
                if (data.Category == null || !"1,2".Contains(data.Category.ToString()))
                    data.Category = 1;

                // 切换商品条件为可见商品
                var user = TjCommon.GetUser(client);
                // A WechatId is accepted only if a clerk record of this customer matches it as
                // keyword; otherwise the call ends with an Exception code and the message.
                if (data.WechatId.IsNotEmpty())
                {
                    var ClerkList = new ClientCustomerClerkBLL().GetWcfPageList(null, new { keyword = data.WechatId, CustomerId = user.CustomerId }.ToJson()).FirstOrDefault();
                    if (ClerkList.IsEmpty())
                    {
                        _Res.Code = EnumCode.Exception;
                        _Res.Msg = "用户非顾问，无法获取会员访问信息!";
                        _Res.Costtime = CommonHelper.TimerEnd(tt);
                        _Res.Data = null;
                        return _Res;
                    }
                }
                _productList = new ReqProductList()
                {
                    ProductSearch = new ProductSearch()
                    {
                        Platform = 1,
                        CustomerId = user.CustomerId
                    }
                };
                var _pageByWcfList = new ToolEntity.Common.Pagination();
                // The request pagination is copied into the tool-entity type, and the sort column
                // defaults to CreateDate when it is empty.
                data.Pagination.Mapper(ref _pageByWcfList);
                if (_pageByWcfList != null)
                {
                    // 默认按创建时间排序
                    if (_pageByWcfList.Sidx.IsEmpty())
                    {
                        _pageByWcfList.Sidx = "CreateDate";
                    }
                }
                // Pagination goes to the product service only when the request carried one,
                // otherwise the list is unpaged.
                _productList.Pagination = data.Pagination == null ? null : _pageByWcfList;
                // This overload also gets the client and the whole request, so visitor and date
                // filtering, if any, happens inside the product service.
                var _Res2 = new ZJDataInfo(client).ProductList(_productList, client, data);
                _Res.Data = null;//此行用户发布使用不能删除
                _Res.Msg = _Res2.Msg;
                _Res.Code = _Res2.Code;
                if (_Res2.Code != EnumCode.Sucess)
                    return _Res;
                if (_Res2.Code == EnumCode.Sucess)
                {
                    var _newData = new List<ResStoreProductList>();
                    foreach (var item in _Res2.Data)
                    {
                        var _WinProduct = new ResStoreProductList();
                        _WinProduct.WinProduct = item;
                        // Here the date comes from the product itself, not from a log row, which
                        // is a difference from GetBrowseProductData1.
                        _WinProduct.CreateDate = _WinProduct.WinProduct.CreateDate.ToString();
                        _newData.Add(_WinProduct);
                    }
                    // Sorting newest first happens after the service returns, so with paging it
                    // only reorders the current page.
                    _Res.Data = _newData.OrderByDescending(t => t.CreateDate.ToDate()).ToList();
                    _Res.RecordCount = _Res2.RecordCount;
                }

                _Res.Msg = _Res2.Msg;
                _Res.Code = _Res2.Code;
                _Res.Costtime = CommonHelper.TimerEnd(tt);
            }
            catch (Exception err)
            {
                _Res.Error(new Exception(err.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return _Res;
        }

        /// <summary>
        /// 获取浏览记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResBrowseHistory>> GetBrowseHistory(ReqBrowseProduct data)
        {
            var _Res = new ResListEntity<List<ResBrowseHistory>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Sucess)
            {
                _Res.Error(client);
                return _Res;
            }
            var tt = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                // The customer id is always replaced with the verified user's, so a caller cannot
                // read another customer's history by setting it.
                data.CustomerId = user.CustomerId;
                var _pagination = data.Pagination.ComparePage();
                List<ResBrowseHistory> _tj = new CustomerApiLogBLL().GetBrowseHistory(data, _pagination).ToList();
                _Res.Data = _tj;
                // Without paging the count is the number of rows returned; with paging it is the
                // pagination's records value after the query.
                _Res.RecordCount = _pagination == null ? _tj.Count() : _pagination.records;
                _Res.Code = EnumCode.Sucess;
                _Res.Costtime = CommonHelper.TimerEnd(tt);
            }
            catch (Exception err)
            {
                _Res.Error(new Exception(err.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return _Res;
        }
    }

}
