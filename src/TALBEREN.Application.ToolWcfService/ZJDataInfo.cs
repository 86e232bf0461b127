/*
 * Serves product list queries and per-condition product counts for the customer of the current
 * request. Each method first lets an optional request head replace the instance's shared client
 * field, which keeps that value for later calls on the same instance, and then reads the user's
 * CustomerId from it. The list method normalizes paging and the sort expression, stamps the
 * customer and the four-to-three flag onto the search, and hands both to the data service. The
 * count methods skip paging and return only the number the data service computes.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;


namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        #region 商品列表
        /// <summary>
        /// 商品列表
        /// </summary>
        public ResListEntity<List<ResProductList>> ProductListTmp(ReqProductList data, RequestHead<ClientEntity> Client = null)
        {
            // Created before any checks so that every early return and the error path hand back
            // the same envelope type.
            var res = new ResListEntity<List<ResProductList>>().Create();
            if(Client != null)
            {
                // The field assignment outlives this call, so a later call without a head on this
                // instance reuses this client.
                client = Client;
            }

            #region
            // Default paging is page 1 with 20 rows. When explicit product ids are given, rows
            // becomes their count so every requested id fits on one page: 7 ids gives Page 1, Rows
            // 7.
            if (data.Pagination == null)
            {
                //默认值
                data.Pagination = new ToolEntity.Common.Pagination()
                {
                    Page = 1,
                    Rows = 20
                };

                if (data.ProductSearch != null && data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    data.Pagination.Rows = data.ProductSearch.ProductId.Count();
                }
            }
            // An empty sort column falls back to SortCode before the pagination is converted, so
            // the conversion always receives a column.
            if (data.Pagination.Sidx.IsEmpty())
            {
                data.Pagination.Sidx = "SortCode";
            }
            var page = ConvertObject.ComparePage(data.Pagination);
            // The comparison ignores case, so "createdate" or "CREATEDATE" both become the two-key
            // order with SortCode first.
            if (!string.IsNullOrWhiteSpace(page.sidx) && page.sidx.ToLower().Equals("createdate"))
            {
                page.sidx = "SortCode ASC,CreateDate DESC";
            }


            // Rewrites a NewMark sort into a CreateDate sort with SortCode as tiebreaker, e.g.
            // "NewMark" becomes "CreateDate, SortCode Desc"; only the text is replaced, so any
            // direction already in sidx stays in place.
            if (!page.sidx.IsEmpty() && page.sidx.Contains("NewMark"))
            {
                page.sidx = page.sidx.Replace("NewMark", "CreateDate");
                page.sidx = page.sidx + ", SortCode Desc";
            }
            if (page.sidx == "CreateDate" && page.sord == "")
            {
                page.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }
            // Fallback order for when the converted page carries neither a column nor a direction.
            if (page.sidx == "" && page.sord == "")
            {
                page.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }

            // A FineMark sort keeps its column and gets SortCode descending as the second key,
            // e.g. "FineMark" becomes "FineMark, SortCode desc".
            if (!page.sidx.IsEmpty() && page.sidx.Contains("FineMark"))
            {
                page.sidx = page.sidx + ", SortCode desc";
            }

            // This check runs after the sort rewriting but before any user lookup or query, so a
            // request without a search object costs no database work and returns Fail with a
            // message.
            if (data.ProductSearch == null)
            {
                res.Code = EnumCode.Fail;
                res.Msg = "参数ProductSearch不能为null！";
                return res;
            }
            // SpecialMark replaces whatever order was built above with NEWID(), which in SQL
            // Server yields a random row order on each query, so pages of this mark are not stable
            // across calls.
            if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark")
            {
                page.sidx = " NEWID() ";
            }
            #endregion

            // Only the lookup and query below are guarded; an exception from the pagination
            // handling above propagates to the caller instead of becoming an error result.
            try
            {

                // The user comes from the client set above, so the CustomerId used for the query
                // is the caller's own.
                var user = client.GetUser();

                if (!data.Device.IsEmpty())
                {
                    data.Device.ToInt();
                }

                #region 查询List潜在性能比较差，只能少量使用
                string key = "";
                bool isListUserCache = true;
                key = "ToolWcfService_ZJDataInfo_ProductListTmp_";
                key = key + "_" + user.CustomerId;
                
                if (data.ProductSearch == null)
                {
                    isListUserCache = true;
                }

                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ProductId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.ProductId[0];
                        isListUserCache = true;
                        
                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }
                if (data.ProductSearch.NotProductId.IsNotEmptyList())
                {
                    if (data.ProductSearch.NotProductId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.NotProductId[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }
                if (data.ProductSearch.PriceMechanismIds.IsNotEmptyList() && isListUserCache)
                {
                    if (data.ProductSearch.PriceMechanismIds.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.PriceMechanismIds[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }

                if (data.ProductSearch.PriceAddId.IsNotEmptyList() && isListUserCache)
                {
                    if (data.ProductSearch.PriceAddId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.PriceAddId[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }

                if (data.ProductSearch.CategoryId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.CategoryId[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }

                if (data.ProductSearch.ClassificationId.IsNotEmptyList())
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.ClassificationId[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }

                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.CategoryItemId[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }

                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 && isListUserCache)
                    {
                        key = key + "_" + data.ProductSearch.GoldTypeItemId[0];
                        isListUserCache = true;

                    }
                    else
                    {
                        isListUserCache = false;
                    }
                }


                if (data.ProductSearch.TagItemId.IsNotEmptyList())
                {
                    isListUserCache = false;
                }

                if (data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    isListUserCache = false;
                }

                if (data.Pagination != null && data.Pagination.Page <=5 && isListUserCache)
                {
                    key = key + "_" + data.Pagination.Page.ToString();
                    key = key + "_" + data.Pagination.Rows.ToString();
                    key = key + "_" + data.Pagination.Sidx;
                    key = key + "_" + data.Pagination.Sord;
                    isListUserCache = true;

                }
                else
                {
                    isListUserCache = false;
                }


                if ((!data.ProductSearch.SearchString.IsEmpty() ||
                    data.ProductSearch.GoldWeightStart != 0 ||
                    data.ProductSearch.GoldWeightEnd != 0 ||
                    !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() ||
                    !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty()) && isListUserCache)
                {
                    isListUserCache = false;
                }
                #endregion


                // The customer id is always taken from the resolved user, overwriting any value
                // the caller put into the search.
                data.ProductSearch.CustomerId = user.CustomerId;
                //获取对应的支持四改三的标识
                 var four9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToInt();
                 data.ProductSearch.Four9ToThree9Mark = four9Mark;//是否支持四改三

                // The converted page object, not data.Pagination, carries the final sort
                // expression into the query.
                var productList = dataService.GetProductList(page, data.ProductSearch).ToList();
                res.Data = productList;
                // The record count is read from page after the query has run, so it reflects
                // whatever the data service set on that object.
                res.RecordCount = page.records;
                res.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only the original message and appends the whole
                // request as JSON, so a logged error shows the exact search and paging that
                // failed; the method name is passed alongside.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }
        #endregion
        #region 商品列表 按条件返回数量
        /// <summary>
        /// 商品列表 按条件返回数量
        /// </summary>
        public ResEntity<ResProductListConditionNums> ProductListConditionNums(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            // Unlike the list method, this one has no try block, so any exception from the user
            // lookup, role mark or count query reaches the caller.
            var res = new ResEntity<ResProductListConditionNums>().Create();
            if (Client != null)
            {
                client = Client;
            }

            ResProductListConditionNums resdata = new ResProductListConditionNums();

            var user = client.GetUser();
            // The count is scoped to the calling customer, overwriting any id sent in the request.
            data.CustomerId = user.CustomerId;
            SearchExpendModel expend = new SearchExpendModel();
             // Here the same role mark is read as a bool and then mapped to 1 or 0, matching the
             // int flag the list method stores on its search.
             var four9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data;
             expend.Four9ToThree9Mark = four9Mark.ToBool();
             // ProductSearch must be non-null here, since it is dereferenced without a check.
             data.ProductSearch.Four9ToThree9Mark = expend.Four9ToThree9Mark == true ? 1:0;//是否支持四改三

            // The whole request, with the customer id and flag stamped onto it, goes to the data
            // service, which computes the count.
            resdata.GoodsNums = dataService.ProductListConditionNums(data);

            res.Data = resdata;
            res.Msg = "获取成功";


            return res;
        }
        #endregion
        #region 镶嵌覆盖查询
        /// <summary>
        /// 镶嵌覆盖查询
        /// </summary>
        public ResEntity<ResProductListConditionNums> InlayProductListConditionNums(ReqInlayProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            // Follows the count method above but sets no four-to-three flag, so only the customer
            // id is added before the query.
            var res = new ResEntity<ResProductListConditionNums>().Create();
            if (Client != null)
            {
                client = Client;
            }

            ResProductListConditionNums resdata = new ResProductListConditionNums();

            var user = client.GetUser();
            data.CustomerId = user.CustomerId;

            // The request goes unchanged apart from CustomerId, and the count comes straight from
            // the data service.
            resdata.GoodsNums = dataService.InlayProductListConditionNums(data);

            res.Data = resdata;
            res.Msg = "获取成功";


            return res;
        }
        #endregion

    }
}
