/*
 * Serves product list and product-count requests for the signed-in customer. Each public method
 * first replaces the shared client field when a request head is passed, then resolves the user
 * from client, stamps that user's CustomerId onto the request and hands the filters to
 * dataService. ProductListTmp also fills in default paging, rewrites the sort clause, assembles a
 * key string with an isOpen flag, and returns rows plus the record count, turning exceptions into
 * an error response. The two count methods return only GoodsNums and have no try/catch, so their
 * failures reach the caller.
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
    public partial class ZJDataInfoV2
    {
        #region 产品信息V2
        /// <summary>
        /// 产品列表
        /// </summary>
        /// <param name="data">产品筛选、公共搜索字段</param>
        /// <param name="Client">服务端信息，后期可扩展控制条件</param>
        /// <returns></returns>
        public ResListEntity<List<ResProductList>> ProductListTmp(ReqProductList data, RequestHead<ClientEntity> Client = null)
        {
            ResListEntity<List<ResProductList>> resData = new ResListEntity<List<ResProductList>>().Create();
            if (Client != null)
            {
                // client is a field shared by the partial class; it must be set before
                // TjCommon.GetUser and ZJCommonInfo read it below, otherwise the previous caller's
                // head is used.
                client = Client;
            }
            #region 产品列表
            if (data.Pagination == null)
            {
                data.Pagination = new TALBEREN.Application.ToolEntity.Common.Pagination()
                {
                    Page = 1,
                    Rows = 20
                };
                // When no pagination is sent but explicit product ids are, the page size becomes
                // the id count, e.g. three ids give Rows = 3, so every requested product fits on
                // page 1.
                if (data.ProductSearch != null && data.ProductSearch.ProductId.IsNotEmptyList())
                {
                    data.Pagination.Rows = data.ProductSearch.ProductId.Count();
                }
            }
            if (data.Pagination.Sidx.IsEmpty())
            {
                data.Pagination.Sidx = "SortCode";
            }
            // From here the sort is edited on the converted page object, not on data.Pagination,
            // so the rewrites below reach the query but not the request echoed in error messages.
            var page = ConvertObject.ComparePage(data.Pagination);
            //排序优化
            if (!string.IsNullOrWhiteSpace(page.sidx) && page.sidx.ToLower().Equals("createdate"))
            {
                // The match ignores case, so "createdate" or "CreateDate" both become "SortCode
                // ASC,CreateDate DESC".
                page.sidx = "SortCode ASC,CreateDate DESC";
            }
            if (!page.sidx.IsEmpty() && page.sidx.Contains("NewMark"))
            {
                // Example: "NewMark" becomes "CreateDate, SortCode Desc", so newest products sort
                // first and SortCode breaks ties.
                page.sidx = page.sidx.Replace("NewMark", "CreateDate");
                page.sidx = page.sidx + ", SortCode Desc";
            }
            if (page.sidx == "CreateDate" && page.sord == "")
            {
                page.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }
            if (page.sidx == "" && page.sord == "")
            {
                page.sidx = "SortCode Desc,CreateDate Desc ,GoodsNo";
            }
            if (!page.sidx.IsEmpty() && page.sidx.Contains("FineMark"))
            {
                // Appends SortCode as a secondary key after whatever FineMark sort is already
                // there.
                page.sidx = page.sidx + ", SortCode desc";
            }
            #endregion
            // This check comes after the paging setup; the ProductSearch access in the ProductId
            // default above is itself guarded against null.
            if (data.ProductSearch == null)
            {
                resData.Code = EnumCode.FAIL;
                resData.Msg = "参数ProductSearch不能为null！";
                return resData;
            }
            if (!data.ProductSearch.IsEmpty() && data.ProductSearch.GoodsMark == "SpecialMark")
            {
                // NEWID() gives every row a fresh random value, so SpecialMark results come back
                // in random order, replacing every sort chosen above.
                page.sidx = " NEWID() ";
            }
            try
            {
                var user = TjCommon.GetUser(client);
                if (!data.Device.IsEmpty())
                {
                    var v = data.Device.ToInt();
                }
                string ReqParas = "";
                // isOpen starts true and is cleared by any filter the key cannot express; ReqParas
                // grows by one segment per single-valued filter, always beginning with the
                // CustomerId.
                bool isOpen = true;
                //缓存key
                ReqParas = "ToolWcfService_ZJDataInfoV2_ProductListTmp_";
                ReqParas += "_" + user.CustomerId;
                if (data.ProductSearch == null)
                {
                    isOpen = true;
                }
                if (data.ProductSearch.ProductId.IsNotEmptyList())//产品id
                {
                    // A list filter extends the key only when it holds exactly one id; e.g.
                    // CategoryId ["A"] adds "_A", while ["A","B"] clears isOpen. Once isOpen is
                    // false, later single-id lists cannot set it back to true.
                    if (data.ProductSearch.ProductId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.ProductId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if (data.ProductSearch.NotProductId.IsNotEmptyList())//查询不包含产品id
                {
                    if (data.ProductSearch.NotProductId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.NotProductId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                // Here isOpen is part of the outer test, so once it is false these price lists are
                // neither appended nor able to change the flag.
                if ((data.ProductSearch.PriceMechanismIds.IsNotEmptyList()) & isOpen)//价格组成机制 可以传多个去逗号隔开
                {

                    if (data.ProductSearch.PriceMechanismIds.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.PriceMechanismIds[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if ((data.ProductSearch.PriceAddId.IsNotEmptyList()) & isOpen)//价格乘法因子 可以传多个去逗号隔开
                {
                    if (data.ProductSearch.PriceAddId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.PriceAddId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if (data.ProductSearch.CategoryId.IsNotEmptyList())// 产品类型Id
                {
                    if (data.ProductSearch.CategoryId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.CategoryId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if (data.ProductSearch.ClassificationId.IsNotEmptyList())// 产品分类Id
                {
                    if (data.ProductSearch.ClassificationId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.ClassificationId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if (data.ProductSearch.CategoryItemId.IsNotEmptyList())// 产品系列Id
                {
                    if (data.ProductSearch.CategoryItemId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.CategoryItemId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if (data.ProductSearch.GoldTypeItemId.IsNotEmptyList())// 金料种类Id
                {
                    if (data.ProductSearch.GoldTypeItemId.Count == 1 & isOpen)
                    {
                        ReqParas += "_" + data.ProductSearch.GoldTypeItemId[0];
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                }
                if (data.ProductSearch.TagItemId.IsNotEmptyList())// 产品标签Id
                {
                    // Tag filters are never put into the key; any tag id clears the flag.
                    isOpen = false;
                }
                if (data.ProductSearch.ProductId.IsNotEmptyList())// 产品Id
                {
                    // ProductId is checked again here, so any non-empty ProductId list ends with
                    // isOpen false, even the single id appended earlier.
                    isOpen = false;
                }
                // Only the first five pages add paging and sort fields to the key; page 6 or
                // later, or a flag already cleared, leaves isOpen false.
                if ((data.Pagination != null && data.Pagination.Page <= 5) & isOpen)// 分页
                {
                    ReqParas += "_" + data.Pagination.Page.ToString();
                    ReqParas += "_" + data.Pagination.Rows.ToString();
                    ReqParas += "_" + data.Pagination.Sidx;
                    ReqParas += "_" + data.Pagination.Sord;
                    isOpen = true;
                }
                else
                {
                    isOpen = false;
                }
                // Because & binds tighter than ||, isOpen only gates the SizeStrEnd test; a search
                // string, a non-zero gold weight bound or a start size clears the flag on its own.
                if (!data.ProductSearch.SearchString.IsEmpty() ||
                    data.ProductSearch.GoldWeightStart != 0 ||
                    data.ProductSearch.GoldWeightEnd != 0 ||
                    !data.ProductSearch.SizeStrStart.ToInt().IsEmpty() ||
                    !data.ProductSearch.SizeStrEnd.ToInt().IsEmpty() &
                    isOpen)// 公共搜索参数
                {
                    isOpen = false;
                }
                // CustomerId always comes from the resolved user, overwriting any value the caller
                // put on the search.
                data.ProductSearch.CustomerId = user.CustomerId;
                // The role mark for channel "Four9ToThree9Mark" is read through a new ZJCommonInfo
                // on the same client and passed to the query as an integer.
                int roleControl = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }, null).Data.ToInt();
                data.ProductSearch.Four9ToThree9Mark = roleControl;
                var dataResult = dataService.GetProductList(page, data.ProductSearch).ToList();
                resData.Data = dataResult;
                // RecordCount is read from page after GetProductList, so it holds whatever that
                // call left in page.records.
                resData.RecordCount = page.records;
                resData.Msg = "获取成功";
            }
            catch (Exception ex)
            {
                // The error text carries the original message plus the whole request as JSON, and
                // the method name is taken by reflection for the error record.
                resData.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }


        /// <summary>
        /// 产品列表条件-产品数量
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResProductListConditionNums> ProductListConditionNums(ReqProductListCondition data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResProductListConditionNums> resData = new ResEntity<ResProductListConditionNums>().Create();
            if (Client != null)
            {
                client = Client;
            }
            ResProductListConditionNums resProductListConditionNums = new ResProductListConditionNums();
            var user = TjCommon.GetUser(client);
            data.CustomerId = user.CustomerId;
            var se = new SearchExpendModel();
            //是否需要区分人员身份
            se.Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }, null).Data.ToBool();
            data.ProductSearch.Four9ToThree9Mark = se.Four9ToThree9Mark ? 1 : 0;
            // The count comes straight from dataService with the customer id and role flag
            // applied; no paging or sort is involved.
            resProductListConditionNums.GoodsNums = dataService.ProductListConditionNums(data);
            resData.Data = resProductListConditionNums;
            resData.Msg = "获取成功";
            return resData;
        }
        /// <summary>
        /// Same flow as ProductListConditionNums but for inlay conditions, and without the
        /// Four9ToThree9Mark lookup, so the count is not split by customer role.
        /// </summary>
        public ResEntity<ResProductListConditionNums> InlayProductListConditionNums(ReqInlayProductListCondition data, RequestHead<ClientEntity> Client = null)
        {

            ResEntity<ResProductListConditionNums> resData = new ResEntity<ResProductListConditionNums>().Create();
            if (Client != null)
            {
                client = Client;
            }
            ResProductListConditionNums resProductListConditionNums = new ResProductListConditionNums();
            var user = TjCommon.GetUser(client);
            // As in the other methods, the customer id always comes from the resolved user rather
            // than from the request.
            data.CustomerId = user.CustomerId;
            resProductListConditionNums.GoodsNums = dataService.InlayProductListConditionNums(data);
            resData.Data = resProductListConditionNums;
            resData.Msg = "获取成功";
            return resData;
        }
        #endregion


    }
}
