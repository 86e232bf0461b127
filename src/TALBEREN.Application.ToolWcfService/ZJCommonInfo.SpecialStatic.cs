/*
 * Builds the special-topic response for the client, copies channel activity records for the
 * current customer, and serves two special-topic lists through a Redis read-through cache.
 * GetSpecialStaticMainFatModel loads one enabled topic and walks its detail rows in SortCode
 * order. It drops product rows whose ids a batched ProductList call does not return, drops
 * nested-topic rows whose topic has no content, and drops other rows whose product search finds
 * nothing. TransActiveChannel copies each channel that has no CustomerId, and its details, into
 * records for the current customer, then saves them in one call. Every public method here first
 * replaces the shared client field when a request head is passed, and later calls read that field.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家通用接口
    /// </summary>
    public partial class ZJCommonInfo
    {

        /// <summary>
        /// 获取活动专题信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResSpecialStaticMainFatModel> GetSpecialStaticMainFatModel(ReqSpecialMainModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResSpecialStaticMainFatModel> res = new ResEntity<ResSpecialStaticMainFatModel>().Create();
            // The passed head is stored in the instance field rather than a local, so it also
            // stays in effect for later calls on this instance. GetUser, GetCurrAppId,
            // ZJDataInfoV2 and the nested GetSpecialMainFatModel call all read that field.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // An empty topic id fails at once with Defeate and null Data, before any database
                // access.
                if (data.SpecialStaticMainId.IsEmpty())
                {
                    res.Code = EnumCode.Defeate;
                    res.Msg = "专题ID不能为空！";
                    res.Data = null;
                    return res;
                }
                var bll = new StoreSpecialStaticMainBLL();
                var ent = bll.GetEntityByQuery(new { SpecialStaticMainId = data.SpecialStaticMainId }.ToJson());
                // A missing topic and one whose EnabledMark is anything other than 1 give the same
                // failure message.
                if (ent == null || ent.EnabledMark != 1)
                {
                    res.Code = EnumCode.Defeate;
                    res.Msg = "专题不存在，请重新打开！";
                    res.Data = null;
                    return res;
                }
                ResSpecialStaticMainFatModel model = new ResSpecialStaticMainFatModel();
                CommonMethod.Mapper(ent, ref model);
                ClientEntity currUser = TjCommon.GetUser(client);
                // Only app id 1 gets SearchParam filled on detail rows in the three branches
                // below; other apps receive the rows without it.
                int CurrAppId = Common.StoreCommon.GetCurrAppId(client);
                // The rows are sorted by SortCode ascending here, and SDs keeps that order because
                // rows are only appended.
                var details = new StoreSpecialStaticDetailsBLL().GetWcfList(new { DataCategoryId = 1, SpecialStaticMainId = data.SpecialStaticMainId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                ZJDataInfoV2 datainfoser = new ZJDataInfoV2(client);
                if (details.IsNotEmptyList())
                {
                    // The ids of all single-product rows go into one batched ProductList call
                    // rather than one call per row.
                    List<string> ProductIds = details.Where(t => t.DataCategoryId == 1).Select(t => t.DataId).ToList();
                    List<string> ProductLists = new List<string>();
                    if (ProductIds.IsNotEmptyList())
                    {
                        ReqProductList reqProductList = new ReqProductList()
                        {
                            ProductSearch = new ProductSearch()
                            {
                                ProductId = ProductIds,
                                Platform = 1
                            }
                        };
                        var productbyres = datainfoser.ProductList(reqProductList);
                        // If the call fails, ProductLists stays empty, so every DataCategoryId 1
                        // row is dropped by the filter below.
                        if (productbyres.Code == EnumCode.Success)
                        {
                            ProductLists = productbyres.Data.Select(t => t.ProductId).ToList();
                        }
                    }
                    List<ResSpecialStaticDetailModel> SDs = new List<ResSpecialStaticDetailModel>();
                    ResSpecialStaticDetailModel detailModel = new ResSpecialStaticDetailModel();
                    foreach (var item in details)
                    {
                        // Rows of other categories always pass this test; product rows pass only
                        // if their id came back. Example: product rows A and B, where ProductList
                        // returns only A, so B is skipped.
                        if (item.DataCategoryId != 1 || ProductLists.Contains(item.DataId))
                        {
                            detailModel = new ResSpecialStaticDetailModel();
                            CommonMethod.Mapper(item, ref detailModel);
                            // The position box is built only when both height and width are set.
                            // Null PointYPx or PointXPx become null StartY or StartX, and EndY and
                            // EndX carry the raw height and width values.
                            if (item.HighPx.IsNotEmpty() && item.WidePx.IsNotEmpty())
                            {
                                detailModel.PositionBean = new PositionBean()
                                {
                                    StartY = item.PointYPx == null ? (decimal?)null : (decimal)item.PointYPx,
                                    StartX = item.PointXPx == null ? (decimal?)null : (decimal)item.PointXPx,
                                    EndY = item.HighPx == null ? (decimal?)null : (decimal)item.HighPx,
                                    EndX = item.WidePx == null ? (decimal?)null : (decimal)item.WidePx,
                                };
                            }
                            // SearchKey is derived from the category and becomes the dictionary
                            // key that MapperDic uses in the non-product branch.
                            detailModel.SearchKey = TjCommon.ConvertSearchKey(detailModel.DataCategoryId);
                            // A category 11 row points to another topic. The row is skipped if
                            // that call fails, returns no data, or returns neither type models nor
                            // style details.
                            if (detailModel.DataCategoryId == 11)
                            {
                                var SpecialMainModel = GetSpecialMainFatModel(new ReqSpecialMainModel { SpecialMainId = item.DataId }, client);
                                if (SpecialMainModel.Code != EnumCode.Success || SpecialMainModel.Data == null || (!SpecialMainModel.Data.SpecialTypeModelList.IsNotEmptyList() && !SpecialMainModel.Data.SpecialStyleDetailsModels.IsNotEmptyList()))
                                {
                                    continue;
                                }
                                if (CurrAppId == 1)
                                {
                                    // Takes the first non-empty SearchParam among the nested
                                    // topic's type models, or null if none has one.
                                    detailModel.SearchParam = SpecialMainModel.Data.SpecialTypeModelList.Select(t => t.SearchParam).Where(t => t.IsNotEmpty()).FirstOrDefault();
                                }
                            }
                            else if (detailModel.DataCategoryId != 1)
                            {
                                //非单品
                                var searchkey = new Dictionary<string, string>
                            {
                                { detailModel.SearchKey,detailModel.DataId}
                            };
                                // The search is scoped to platform 1 and the current user's
                                // customer, and the row's own filter is added next.
                                var ReqproductSearch = new ProductSearch
                                {
                                    Platform = 1,
                                    CustomerId = currUser.CustomerId
                                };
                                // MapperDic sets the ProductSearch member named by SearchKey to
                                // the row's DataId, so each category filters on its own field.
                                CommonMethod.MapperDic(ref ReqproductSearch, searchkey);
                                // One page of 20 rows is requested. The result is only used to
                                // check that at least one product matches; the products themselves
                                // are not kept.
                                var pagebean = new TALBEREN.Application.ToolEntity.Common.Pagination()
                                {
                                    Page = 1,
                                    Rows = 20,
                                    Sidx = "SortCode",
                                    Sord = "desc"
                                };
                                var reqprolist = new ReqProductList()
                                {
                                    ProductSearch = ReqproductSearch,
                                    Pagination = pagebean,
                                };
                                var productlist = datainfoser.ProductList(reqprolist, client);
                                // A row whose search returns no records, or whose call fails, is
                                // left out of the response.
                                if (productlist.RecordCount <= 0 || productlist.Code != EnumCode.Success)
                                {
                                    continue;
                                }
                                if (CurrAppId == 1)
                                {
                                    // The exact filter used for the check is serialized without
                                    // null members, so it can be sent again as the row's search.
                                    detailModel.SearchParam = ReqproductSearch.ToJsonIgnoreNull();
                                }

                            }
                            else
                            {
                                if (CurrAppId == 1)
                                {
                                    // For a single product the search parameter is just its
                                    // ProductId.
                                    detailModel.SearchParam = new { ProductId = detailModel.DataId }.ToJson();
                                }
                            }

                            SDs.Add(detailModel);
                            // A fresh instance is needed because the added object sits in SDs, and
                            // the next Mapper call would otherwise overwrite it.
                            detailModel = new ResSpecialStaticDetailModel();
                        }
                    }
                    // The details list is assigned only when rows were found; otherwise the model
                    // keeps whatever Mapper and the constructor left there.
                    model.SpecialStaticDetailModels = SDs;
                }
                res.Data = model;
                res.Msg = "获取成功！";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                // The request data is appended to the exception message so the logged error shows
                // the input that failed.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 同步频道活动数据
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity TransActiveChannel(RequestHead<ClientEntity> Client = null)
        {
            ResEntity res = new ResEntity().Create();
            if (Client != null)
            {
                client = Client;
            }
            // A request head whose Code is not Success is passed into the result through Error,
            // and nothing is read.
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity currUser = TjCommon.GetUser(client);
                var storeActiveChannelsBLL = new StoreActiveChannelsBLL();
                var storeChannelDetailsBLL = new StoreChannelDetailsBLL();
                // Only CategoryId 1 channels for the current customer are loaded; an empty result
                // reports a failure.
                List<ActiveChannelsEntity> ActiveChannels = storeActiveChannelsBLL.GetEntitiesByQuery(new { CategoryId = 1, CustomerId = currUser.CustomerId }.ToJson()).ToList();
                if (!ActiveChannels.IsNotEmptyList())
                {
                    res.Code = EnumCode.Defeate;
                    res.Msg = "频道活动数据异常！";
                    return res;
                }
                List<string> ActiveChannelIds = ActiveChannels.Select(t => t.ActiveChannelId).Distinct().ToList();
                // Duplicate channel ids are removed and the rest joined with commas so all details
                // come back in one query.
                List<ChannelDetailsEntity> ChannelDetails = storeChannelDetailsBLL.GetEntitiesByQuery(new { CategoryId = 1, ActiveChannelIds = string.Join(",", ActiveChannelIds) }.ToJson()).ToList();
                if (!ChannelDetails.IsNotEmptyList())
                {
                    // A null or empty result becomes an empty list, so the per-channel Where below
                    // always has a list to filter.
                    ChannelDetails = new List<ChannelDetailsEntity>();
                }
                List<ActiveChannelsEntity> newActiveChannels = new List<ActiveChannelsEntity>();
                //查询是否有智家数据，有则补充
                ActiveChannelsEntity newActiveChannel = new ActiveChannelsEntity();
                List<ChannelDetailsEntity> newChannelDetailsEntities = new List<ChannelDetailsEntity>();
                ChannelDetailsEntity newChannelDetailsEntity = new ChannelDetailsEntity();
                foreach (var item in ActiveChannels)
                {
                    // Only channels with an empty CustomerId are copied; channels that already
                    // carry a customer id are left alone.
                    if (!item.CustomerId.IsNotEmpty())
                    {
                        // The copy keeps the source's other mapped fields but gets a new GUID, the
                        // current customer, CategoryId 11 and fresh creation data.
                        CommonMethod.Mapper(item, ref newActiveChannel);
                        newActiveChannel.ActiveChannelId = Guid.NewGuid().ToString();
                        newActiveChannel.CustomerId = currUser.CustomerId;
                        newActiveChannel.CategoryId = 11;
                        newActiveChannel.CreateDate = DateTime.Now;
                        newActiveChannel.CreateUserId = currUser.CustomerId;
                        newActiveChannel.CreateUserName = currUser.CustomerEnCode;
                        // Details of the source channel with ActiveCategoryId 1 are copied and
                        // re-pointed at the new channel id, with their category changed to 11.
                        var thisChannelDetails = ChannelDetails.Where(t => t.ActiveChannelId == item.ActiveChannelId && t.ActiveCategoryId == 1);
                        if (thisChannelDetails.IsNotEmptyList())
                        {
                            foreach (var sitem in thisChannelDetails)
                            {
                                CommonMethod.Mapper(sitem, ref newChannelDetailsEntity);
                                newChannelDetailsEntity.ActiveChannelId = newActiveChannel.ActiveChannelId;
                                newChannelDetailsEntity.ChannelDetailId = Guid.NewGuid().ToString();
                                newChannelDetailsEntity.ActiveCategoryId = 11;
                                newChannelDetailsEntity.CreateDate = DateTime.Now;
                                newChannelDetailsEntity.CreateUserId = currUser.CustomerId;
                                newChannelDetailsEntity.CreateUserName = currUser.CustomerEnCode;
                                newChannelDetailsEntities.Add(newChannelDetailsEntity);
                                // A new instance per pass keeps each list entry a separate object
                                // instead of one object mapped over repeatedly.
                                newChannelDetailsEntity = new ChannelDetailsEntity();
                            }
                        }
                        newActiveChannels.Add(newActiveChannel);
                        newActiveChannel = new ActiveChannelsEntity();
                    }
                }
                // Both new lists are saved in one call, with the other arguments empty or null.
                // The call and the success reply happen even when nothing was copied.
                storeActiveChannelsBLL.SaveModel("", null, null, newChannelDetailsEntities, null, newActiveChannels);
                res.Code = EnumCode.Success;
                res.Msg = "频道活动同步完成！";
                return res;
            }
            catch (Exception ex)
            {
                // An exception is only logged. res is returned as Create left it, without an error
                // code set here.
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, "client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
            return res;
        }

        /// <summary>
        /// 有缓存
        /// </summary>
        /// <param name="queryJson"></param>
        /// <param name="page"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<ResSpecialStaticMainModel> GetSpecialStaticMains(string queryJson, Pagination page = null, RequestHead<ClientEntity> Client = null)
        {
            var model = new List<ResSpecialStaticMainModel>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The base key is extended with query values and paging, so each distinct query
                // and page gets its own cache entry.
                string cachKey = "ToolWcfService_ZJCommonInfo_GetSpecialStaticMains";
                bool ThisIsCach = true;
                if (queryJson.IsNotEmpty())
                {
                    if (!queryJson.IsEmpty())
                    {
                        var queryObj = queryJson.ToJObject();
                        // CustomerId joins the key only when a ChannelCode is present and is not a
                        // substring of "6,7". Example: ChannelCode 3 with CustomerId C1 gives the
                        // key base + "_C1_3". ChannelCode 6 gives base + "_6", shared by every
                        // customer.
                        if (queryObj["CustomerId"].IsNotEmpty() && queryObj["ChannelCode"].IsNotEmpty() && !"6,7".Contains(queryObj["ChannelCode"].ToString()))
                        {
                            cachKey += "_" + queryObj["CustomerId"].ToString();
                        }
                        if (queryObj["ChannelCode"].IsNotEmpty())
                        {
                            cachKey += "_" + queryObj["ChannelCode"].ToString();
                        }
                        if (queryObj["SpecialStaticMainId"].IsNotEmpty())
                        {
                            cachKey += "_" + queryObj["SpecialStaticMainId"].ToString();
                        }
                    }
                }
                    // Pages 1 to 5 are cached with page, rows, sidx and sord in the key, and
                    // higher pages skip the cache. A null page leaves the key without paging and
                    // is still cached.
                    if (page.IsNotEmpty())
                    {
                        if (page.page <= 5 && ThisIsCach)
                        {
                            cachKey += "_" + page.page.ToString();
                            cachKey += "_" + page.rows.ToString();
                            cachKey += "_" + page.sidx;
                            cachKey += "_" + page.sord;
                            ThisIsCach = true;
                        }
                        else
                        {
                            ThisIsCach = false;
                        }
                    }
                if (ThisIsCach)
                {
                    // On a hit the cached list is returned and the database is not queried.
                    var listCach = redisCache.GetCache<List<ResSpecialStaticMainModel>>(cachKey);
                    if (listCach != null)
                    {
                        return listCach;
                    }
                }
                model = new StoreSpecialStaticMainBLL().GetWcfList(queryJson, page).ToList();
                // Empty results are not written, so a query that finds nothing reaches the
                // database on every call.
                if (ThisIsCach && model.IsNotEmptyList())
                {
                    // Entries expire StaticDataExpireTime minutes after they are written.
                    redisCache.WriteCache<List<ResSpecialStaticMainModel>>(model, cachKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only. The caller gets an empty list, or the fetched list if
                // only the cache write failed.
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, ";ErrData：" + queryJson + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// 有缓存
        /// </summary>
        /// <param name="queryJson"></param>
        /// <param name="page"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<SpecialStaticDetailsEntity> GetSpecialStaticDetails(string queryJson, Pagination page = null, RequestHead<ClientEntity> Client = null)
        {
            var model = new List<SpecialStaticDetailsEntity>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The key is built the same way as in GetSpecialStaticMains, but under its own
                // base, so the two lists never share entries.
                string cachKey = "ToolWcfService_ZJCommonInfo_GetSpecialStaticDetails";
                bool ThisIsCach = true;
                if (queryJson.IsNotEmpty())
                {
                    var queryObj = queryJson.ToJObject();
                    if (queryObj["CustomerId"].IsNotEmpty() && queryObj["ChannelCode"].IsNotEmpty() && !"6,7".Contains(queryObj["ChannelCode"].ToString()))
                    {
                        cachKey += "_" + queryObj["CustomerId"].ToString();
                    }
                    if (queryObj["ChannelCode"].IsNotEmpty())
                    {
                        cachKey += "_" + queryObj["ChannelCode"].ToString();
                    }
                    if (queryObj["SpecialStaticMainId"].IsNotEmpty())
                    {
                        cachKey += "_" + queryObj["SpecialStaticMainId"].ToString();
                    }
                }
                    if (page.IsNotEmpty())
                    {
                        // Page 6 and above bypass both the cache read and the cache write.
                        if (page.page <= 5 && ThisIsCach)
                        {
                            cachKey += "_" + page.page.ToString();
                            cachKey += "_" + page.rows.ToString();
                            cachKey += "_" + page.sidx;
                            cachKey += "_" + page.sord;
                            ThisIsCach = true;
                        }
                        else
                        {
                            ThisIsCach = false;
                        }
                    }
                if (ThisIsCach)
                {
                    var listCach = redisCache.GetCache<List<SpecialStaticDetailsEntity>>(cachKey);
                    if (listCach != null)
                    {
                        return listCach;
                    }
                }
                // Sorting by SortCode before caching gives cached and fresh results the same
                // order.
                model = new StoreSpecialStaticDetailsBLL().GetWcfList(queryJson, page).OrderBy(t => t.SortCode).ToList();
                if (ThisIsCach && model.IsNotEmptyList())
                {
                    // Only non-empty lists are cached, and they expire StaticDataExpireTime
                    // minutes after they are written.
                    redisCache.WriteCache<List<SpecialStaticDetailsEntity>>(model, cachKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the query and the client, and the method returns the
                // empty or partly filled list instead of throwing.
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, ";ErrData：" + queryJson + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
            return model;
        }
    }
}
