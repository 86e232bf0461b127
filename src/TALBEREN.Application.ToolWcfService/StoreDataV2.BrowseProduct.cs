/*
 * Counts product-browse records for the authenticated customer, split into two categories, and
 * returns them in a result envelope. After verification, a flag read from configuration chooses
 * the data source: either collection data, where the AppId values 11 and 12 are folded into
 * categories 1 and 2, or customer API log rows grouped by their own Category. Both sources share
 * the same filter sequence (customer, category, optional visitor, date window) and the same
 * fallback that pads the result. The result always has both categories whenever the grouped query
 * yields category 1 or 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using TALBEREN.Application.ToolService;
using Learun.Util;
using Learun.Cache.Factory;
using Newtonsoft.Json;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Application.TwoDevelopment.TALBEREN_Collection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        #region
        /// <summary>
        /// Returns at most one row per category, each with its record count, so RecordCount is
        /// normally 2 after padding.
        /// </summary>
        public ResListEntity<List<ResBrowseModel>> GetBrowseProductModel(ReqBrowseProduct data)//门店商品分析
        {
            ResListEntity<List<ResBrowseModel>> res = new ResListEntity<List<ResBrowseModel>>().Create();

            // The verification result is kept in the shared client field because it is reused to
            // look up the user, and any non-success code returns that error at once.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.N0000)
            {
                res.Error(client);
                return res;
            }

            var sw = CommonHelper.TimerStart();
            try
            {
                // A missing request is treated as one with no filters, so the error handler below
                // can still serialize data.
                if (data == null)
                {
                    data = new ReqBrowseProduct();
                }
                var user = TjCommon.GetUser(client);
                List<ResBrowseModel> list = new List<ResBrowseModel>();

                // When the flag is set, the collection table is queried; otherwise the API log
                // table is queried with equivalent filters.
                if (Config.GetValue("LogCollectMark").ToBool())
                {
                    // The predicate starts as always-true and is narrowed by chained And calls
                    // before a single query runs.
                    var StoreBrowseProductwhere = LinqExtensions.True<CollectionDataEntity>();
                    StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CustomerId == user.CustomerId);
                    if (data.Category == 1)
                    {
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.AppId == 11);
                        if (!data.VisitorId.IsEmpty())
                        {
                            StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CustomerSonId == data.VisitorId);
                        }
                    }
                    else if (data.Category == 2)
                    {
                        // Category 2 also requires a non-empty CustomerSonId, so anonymous rows
                        // are excluded, but category 1 does not.
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.AppId == 12 && t.CustomerSonId != null && t.CustomerSonId != "");
                        if (!data.VisitorId.IsEmpty())
                        {
                            StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CustomerSonId == data.VisitorId);
                        }
                    }
                    else
                    {
                        // Any other category value counts both AppIds; this source has no visitor
                        // filter in that case.
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.AppId == 12 || t.AppId == 11);
                    }

                    // An explicit date pair takes priority over DateType, and both bounds are
                    // exclusive.
                    if (data.StartDate.IsNotEmpty() && data.EndDate.IsNotEmpty())
                    {
                        DateTime EndDate = data.EndDate.ToString().ToDate();
                        DateTime StartDate = data.StartDate.ToString().ToDate();
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CreateDate < EndDate && t.CreateDate > StartDate);
                    }
                    else if (!data.DateType.IsEmpty())  //1：当天，2：最近7天，3:最近一个月，4：最近半年，5：最近一年
                    {
                        // This seven-day start is also the fallback for any DateType outside 1 to
                        // 5.
                        DateTime weekday = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                        switch (data.DateType)
                        {
                            case 1:
                                weekday = DateTime.Now.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 2:
                                weekday = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 3:
                                // Each start is truncated to midnight by formatting as a date
                                // only. For example, running on 10 March gives 11 February for
                                // case 3, and 4 March for case 2.
                                weekday = DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 4:
                                weekday = DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 5:
                                weekday = DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                        }
                        // The lower bound is strict, so a record stamped exactly at the start
                        // midnight is excluded.
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CreateDate <= DateTime.Now && t.CreateDate > weekday);
                    }

                    // The filtered rows are loaded and then grouped in memory by AppId; 11 becomes
                    // category 1 and any other AppId becomes 2.
                    list = new StoreCollectionDataBLL().GetEntitysByField(StoreBrowseProductwhere).GroupBy(a => new { Category = a.AppId }).Select(t => new ResBrowseModel
                    {
                        Category = t.Key.Category.ToInt() == 11 ? 1 : 2,
                        RowCnt = t.Count()
                    }).ToList();
                }
                else
                {
                    // This path mirrors the collection path, but it filters on the log entity's
                    // own Category, StoreCustomerId and WechatId fields.
                    var StoreBrowseProductwhere = LinqExtensions.True<CustomerApiLogEntity>();
                    StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CustomerId == user.CustomerId);
                    if (data.Category == 1)
                    {
                        // Unlike the collection path, a category outside 1 and 2 adds no category
                        // filter here.
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.Category == data.Category);
                        if (!data.VisitorId.IsEmpty())
                        {
                            StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.StoreCustomerId == data.VisitorId);
                        }
                    }
                    else if (data.Category == 2)
                    {
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.Category == data.Category && t.WechatId != null && t.WechatId != "");
                        if (!data.VisitorId.IsEmpty())
                        {
                            StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.StoreCustomerId == data.VisitorId);
                        }
                    }
                    if (data.StartDate.IsNotEmpty() && data.EndDate.IsNotEmpty())
                    {
                        DateTime EndDate = data.EndDate.ToString().ToDate();
                        DateTime StartDate = data.StartDate.ToString().ToDate();
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CreateDate < EndDate && t.CreateDate > StartDate);
                    }
                    else if (!data.DateType.IsEmpty())  //1：当天，2：最近7天，3:最近一个月，4：最近半年，5：最近一年
                    {
                        DateTime weekday = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                        switch (data.DateType)
                        {
                            case 1:
                                weekday = DateTime.Now.ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 2:
                                weekday = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 3:
                                weekday = DateTime.Now.AddMonths(-1).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 4:
                                weekday = DateTime.Now.AddMonths(-6).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                            case 5:
                                weekday = DateTime.Now.AddMonths(-12).AddDays(1).ToString("yyyy-MM-dd").ToDate();
                                break;
                        }
                        StoreBrowseProductwhere = StoreBrowseProductwhere.And(t => t.CreateDate <= DateTime.Now && t.CreateDate > weekday);
                    }
                    
                    // The output category is taken directly from the log row, so the result can
                    // hold more than two groups if other categories exist.
                    list = new CustomerApiLogBLL().GetEntitysByField(StoreBrowseProductwhere).GroupBy(a => new { a.Category }).Select(t => new ResBrowseModel
                    {
                        Category = t.Key.Category.ToInt(),
                        RowCnt = t.Count()
                    }).ToList();
                }
                // An empty result becomes two zero rows, so callers always see both categories.
                if (list == null || list.Count() == 0)
                {
                    list = new List<ResBrowseModel>(){
                        new ResBrowseModel{ Category=1, RowCnt = 0},
                        new ResBrowseModel{ Category=2, RowCnt = 0}
                        };
                }
                if (list != null && list.Count == 1)
                {
                    var type = list.FirstOrDefault().Category;
                    // The missing category is found by deleting the present one from the string
                    // "12". Category 1 leaves "2" and category 2 leaves "1", and that value is
                    // added with a zero count.
                    var t = "12".Replace(type.ToString(), "");
                    list.Add(new ResBrowseModel
                    {
                        Category = t.ToInt(),
                        RowCnt = 0
                    });
                }
                res.Data = list;
                res.RecordCount = list.Count();
                res.Code = EnumCode.N0000;
                res.Costtime = CommonHelper.TimerEnd(sw);
            }
            catch (Exception ex)
            {
                // The failure message embeds the serialized request to aid diagnosis, and Costtime
                // stays unset on this path.
                res.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion

    }
}
