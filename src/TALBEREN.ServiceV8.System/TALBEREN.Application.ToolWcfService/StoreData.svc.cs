/*
 * Serves browse counts for the calling customer. After the request is verified, it builds a LINQ
 * filter on customer, category, visitor and a date window. The LogCollectMark setting decides
 * whether that filter runs against the collection-data store or the API log store. Matches are
 * grouped into per-category row counts, then padded so categories 1 and 2 both appear. The result
 * is returned in a ResListEntity with the code, record count and elapsed time, and any exception
 * is folded into the output's error along with the serialized request.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_Collection;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {

        /// <summary>
        /// 浏览数
        /// </summary>
        /// <param name="data">查询条件</param>
        /// <returns></returns>
        public ResListEntity<List<ResBrowseModel>> GetBrowseProductModel(ReqBrowseProduct data)
        {
            ResListEntity<List<ResBrowseModel>> output = new ResListEntity<List<ResBrowseModel>>().Create();
            // The verification result is kept in client. A non-success code is copied into the
            // output and returned before the timer starts, so no cost time is recorded.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                output.Error(client);
                return output;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // A null request becomes an empty one, so the filter code below and the message in
                // the catch block can read its properties.
                if (data == null)
                {
                    data = new ReqBrowseProduct();
                }
                // The user resolved from the verified client supplies the CustomerId that scopes
                // every query below.
                var User = TjCommon.GetUser(client);           
                List<ResBrowseModel> listResBrowseModel = new List<ResBrowseModel>();
                // When the setting converts to true, counts come from collection data grouped by
                // AppId; otherwise they come from the API log table grouped by Category.
                if ((Config.GetValue("LogCollectMark")).ToBool())
                {
                    #region 领域
                    // Starts from an always-true predicate so each condition can be ANDed on
                    // independently.
                    Expression<Func<CollectionDataEntity, bool>> Ex = LinqExtensions.True<CollectionDataEntity>();
                    Ex = Ex.And(t => t.CustomerId == User.CustomerId);

                    // Category 1 is matched as AppId 11, and category 2 as AppId 12 with a
                    // non-empty CustomerSonId. A given VisitorId narrows either case to that
                    // CustomerSonId.
                    if (data.Category == 1)
                    {
                        Ex = Ex.And(t => t.AppId == 11);
                        if (!data.VisitorId.IsEmpty())
                        {
                            Ex = Ex.And(t => t.CustomerSonId == data.VisitorId);
                        }
                    }
                    else if (data.Category == 2)
                    {
                        Ex = Ex.And(t => t.AppId == 12 && t.CustomerSonId != null && t.CustomerSonId != "");
                        if (!data.VisitorId.IsEmpty())
                        {
                            Ex = Ex.And(t => t.CustomerSonId == data.VisitorId);
                        }
                    }
                    else
                    {
                        // Any other category value counts both AppIds and ignores VisitorId.
                        Ex = Ex.And(t => t.AppId == 12 || t.AppId == 11);
                    }
                    // An explicit range needs both dates and takes precedence over DateType. Both
                    // bounds are exclusive, so a record stamped exactly at StartDate or EndDate is
                    // left out.
                    if (data.StartDate.IsNotEmpty() && data.EndDate.IsNotEmpty())
                    {
                        var EndDa = data.EndDate.ToString().ToDate();
                        var StartDate = data.StartDate.ToString().ToDate();
                        Ex = Ex.And(t => t.CreateDate < EndDa && t.CreateDate > StartDate);
                    }
                    else if (!data.DateType.IsEmpty())
                    {
                        // Start of the rolling window, cut to midnight by formatting and
                        // re-parsing. A DateType outside 1 to 5 keeps this six-days-back default,
                        // the same as case 2, so today plus six earlier days are covered.
                        DateTime date = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                        switch (data.DateType)
                        {
                            case 1:
                                date = DateTime.Now.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 2:
                                date = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 3:
                                // Cases 3 to 5 go back 1, 6 or 12 months and then forward one day,
                                // so the window including today spans that many months.
                                date = DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 4:
                                date = DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 5:
                                date = DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                        }
                        // The window runs from just after midnight of the computed day up to the
                        // current time.
                        Expression<Func<CollectionDataEntity, bool>> Ex1 = t => t.CreateDate <= DateTime.Now && t.CreateDate > date;
                        Ex = Ex.And(Ex1);
                    }
                    // Grouping by AppId yields one row per AppId present. AppId 11 becomes
                    // category 1, and every other AppId becomes category 2.
                    var Data1 = new StoreCollectionDataBLL().GetEntitysByField(Ex).GroupBy(t => new { t.AppId }).Select(t => new ResBrowseModel
                    {
                        Category = t.Key.AppId.ToInt() == 11 ? 1 : 2,
                        RowCnt = t.Count(),
                    }).ToList();
                    listResBrowseModel = Data1;
                    #endregion
                }
                else
                {
                    #region 旧版
                    // Unlike the collection branch, a category other than 1 or 2 adds no category
                    // condition here, so every log category for the customer is counted.
                    Expression<Func<CustomerApiLogEntity, bool>> Ex = LinqExtensions.True<CustomerApiLogEntity>();
                    Ex = Ex.And(t => t.CustomerId == User.CustomerId);

                    if (data.Category == 1)
                    {
                        Ex = Ex.And(t => t.Category == data.Category);
                        if (!data.VisitorId.IsEmpty())
                        {
                            Ex = Ex.And(t => t.StoreCustomerId == data.VisitorId);
                        }
                    }
                    else if (data.Category == 2)
                    {
                        // Category 2 additionally requires a non-empty WechatId. The visitor
                        // filter in this table uses StoreCustomerId.
                        Ex = Ex.And(t => t.Category == data.Category && t.WechatId != null&& t.WechatId!="");
                        if (!data.VisitorId.IsEmpty())
                        {
                            Ex = Ex.And(t => t.StoreCustomerId == data.VisitorId);
                        }
                    }
                    if (data.StartDate.IsNotEmpty() && data.EndDate.IsNotEmpty())
                    {
                        var EndDa = data.EndDate.ToString().ToDate();
                        var StartDate = data.StartDate.ToString().ToDate();
                        Ex = Ex.And(t => t.CreateDate < EndDa && t.CreateDate > StartDate);
                    }
                    else if (!data.DateType.IsEmpty())
                    {
                        DateTime date = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                        switch (data.DateType)
                        {
                            case 1:
                                date = DateTime.Now.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 2:
                                date = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 3:
                                date = DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 4:
                                date = DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 5:
                                date = DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                        }
                        Expression<Func<CustomerApiLogEntity, bool>> Ex1 = t => t.CreateDate <= DateTime.Now && t.CreateDate > date;
                        Ex = Ex.And(Ex1);
                    }
                    // Category is taken straight from the grouped log Category, so any category
                    // value that passed the filter appears as its own row.
                    var Data1 = new CustomerApiLogBLL().GetEntitysByField(Ex).GroupBy(t => new { t.Category }).Select(t => new ResBrowseModel
                    {
                        Category = t.Key.Category.ToInt(),
                        RowCnt = t.Count(),
                    }).ToList();
                    listResBrowseModel = Data1;
                    #endregion
                }            
                // An empty result is replaced with zero counts for categories 1 and 2, so callers
                // see both.
                if (listResBrowseModel == null || listResBrowseModel.Count() == 0)
                {
                    listResBrowseModel = new List<ResBrowseModel>() {
                        new ResBrowseModel()
                        {
                             Category=1,RowCnt=0
                        },
                        new ResBrowseModel()
                        {
                             Category=2,RowCnt=0
                        }
                    };
                }
                // When only one category came back, a zero-count row for the other one is
                // appended.
                if (listResBrowseModel != null && listResBrowseModel.Count == 1)
                {
                    var Category = listResBrowseModel.FirstOrDefault().Category;
                    // Removing the present category's digit from "12" leaves the missing one:
                    // category 1 leaves "2", and category 2 leaves "1".
                    var Category1 = "12".Replace(Category.ToString(), "");
                    listResBrowseModel.Add(new ResBrowseModel()
                    {
                        Category = Category1.ToInt(),
                        RowCnt = 0
                    });
                }
                output.Data = listResBrowseModel;
                // RecordCount is the number of category rows, not the total number of browses.
                output.RecordCount = listResBrowseModel.Count();
                output.Code = EnumCode.成功;
                // Cost time is filled in only on this success path.
                output.Costtime = CommonHelper.TimerEnd(watch);
            }
            catch (Exception ex)
            {
                // The error message carries the request as JSON, and the method name is passed for
                // tracing. The output is then returned carrying the error.
                output.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return output;
        }
    }
}
