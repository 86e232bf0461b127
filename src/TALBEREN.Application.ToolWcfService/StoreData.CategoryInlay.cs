/*
 * Serves store requests for inlay style categories, product lists, search conditions, product
 * details, stock lists, and picture or barcode product search, passing each request on to
 * ZJDataInfo. Each method gets a client from VerificationHelp and returns an error result early
 * when the client's Code is not 成功. Otherwise it builds a ZJDataInfo on that client, forwards the
 * request and, in all but picture search, stamps the elapsed time into Costtime. The client field
 * is shared across the partial class: the category methods and picture search replace it on every
 * call, while the other methods reuse whatever client is already stored.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using zbs_Client_References;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreData : IStoreData
    {

        /// <summary>
        /// 获取款式分类列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResIndexGeneralCategoryData>> GetGeneralCategoryList(ReqInlayCategory data)
        {
            ResEntity<List<ResIndexGeneralCategoryData>> res = new ResEntity<List<ResIndexGeneralCategoryData>>();
            // Verification2 replaces the shared client unconditionally, so the methods that only
            // verify when client is null will reuse the client set here.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            // The timer starts after verification, so a failed verification returns without any
            // Costtime.
            Stopwatch timeCost = CommonHelper.TimerStart();
            // This sets MainStoneMark on the caller's own request object; each service call below
            // also builds a fresh request with MainStoneMark 2.
            data.MainStoneMark = 2;
            ZJDataInfo service = new ZJDataInfo(client);
            var dataList = new List<ResIndexGeneralCategoryData>();
            // With no DataType, two fixed groups are fetched. Each is kept only if it comes back
            // with a non-empty CategoryData, so the list holds zero, one or two entries, ordered
            // by SortCode 1 and 2.
            if (data.DataType.IsEmpty())
            {
                // Data is read straight off the service result, with null passed as the second
                // argument.
                var data1 = service.GetIndexGeneralCategoryModel(new ReqInlayCategory()
                {
                    DataType = 12,
                    MainStoneMark = 2
                }, null).Data;
                //12和42分类----->固定为款式分类和材质分类
                if (data1.IsNotEmpty() && data1.CategoryData.IsNotEmptyList())
                {
                    data1.SortCode = 1;
                    data1.CategoryName = "款式分类";
                    dataList.Add(data1);
                }

                var data2 = service.GetIndexGeneralCategoryModel(new ReqInlayCategory()
                {
                    DataType = 42,
                    MainStoneMark = 2
                }, null).Data;
                if (data2.IsNotEmpty() && data2.CategoryData.IsNotEmptyList())
                {
                    //修改款式管理分类名称
                    data2.SortCode = 2;
                    data2.CategoryName = "材质分类";
                    dataList.Add(data2);
                }
            }
            else
            {
                // A given DataType is forwarded alone, and its result is added without the
                // emptiness check used above. A null Data therefore becomes a null entry and
                // counts as one in RecordCount.
                var data1 = service.GetIndexGeneralCategoryModel(new ReqInlayCategory()
                {
                    DataType = data.DataType,
                    MainStoneMark = 2
                }, null).Data;
                dataList.Add(data1);
            }

            // An empty list leaves Data at its default, while RecordCount is still set to 0 below.
            if (dataList.IsNotEmptyList())
            {
                res.Data = dataList;
            }

            res.RecordCount = dataList.Count;
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }

        /// <summary>
        /// 获取款式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResIndexGeneralCategoryData> GetGeneralCategoryModel(ReqInlayCategory data)
        {
            ResEntity<ResIndexGeneralCategoryData> res = new ResEntity<ResIndexGeneralCategoryData>();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            Stopwatch timeCost = CommonHelper.TimerStart();
            data.MainStoneMark = 2;
            ZJDataInfo service = new ZJDataInfo(client);
            // The service result replaces res as a whole, and only its Costtime is overwritten
            // afterwards.
            res = service.GetIndexGeneralCategoryModel(data, null);
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }

        /// <summary>
        /// 获取饰品列表，最近上架的款式列表（不分页），微页面滚动展示需要  16.2
        /// </summary>
        /// <param name="data"></param>
        public ResEntity<List<ResInlayProductList>> InlayProductList(ReqInlayProductList data)
        {
            // Here the timer starts before verification, but the error return still leaves
            // Costtime unset.
            Stopwatch timeCost = CommonHelper.TimerStart();
            ResEntity<List<ResInlayProductList>> res = new ResEntity<List<ResInlayProductList>>().Create();
            // A client stored by an earlier call is reused as is, whatever its Code. Verification,
            // not Verification2, runs only when no client exists yet.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var service = new ZJDataInfo(client);
            res = service.InlayProductList(data, null);
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }

        /// <summary>
        /// 饰品条件初始化地址  16.4
        /// </summary>
        /// <param name="data"></param>
        public ResEntity<ResProductListConditionModel> InlayProductConditionModel(ReqInlayProductCondition data)
        {
            Stopwatch timeCost = CommonHelper.TimerStart();
            ResEntity<ResProductListConditionModel> res = new ResEntity<ResProductListConditionModel>().Create();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var service = new ZJDataInfo(client);
            // The nested ProductSearch must be non-null, since its MainStoneMark is forced to 1,
            // whereas the category methods use 2.
            data.ProductSearch.MainStoneMark = 1;
            res = service.GetInlayProductConditionModel(data, null);
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }

        /// <summary>
        /// 饰品详情 16.4
        /// </summary>
        /// <param name="data"></param>
        public ResEntity<ResInlayProduct> InlayProduct(ReqStoreProduct data)
        {
            Stopwatch timeCost = CommonHelper.TimerStart();
            ResEntity<ResInlayProduct> res = new ResEntity<ResInlayProduct>();
            // Unlike the list methods, res here is not built with Create(), so an error result
            // starts from a plain new instance.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var service = new ZJDataInfo(client);
            res = service.InlayProduct(data, null);
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }

        /// <summary>
        /// 饰品库存列表 16.4
        /// </summary>
        /// <param name="data"></param>
        public ResEntity<List<ResInlayProductStock>> InlayProductStockList(ReqProductStockList data)
        {
            Stopwatch timeCost = CommonHelper.TimerStart();
            ResEntity<List<ResInlayProductStock>> res = new ResEntity<List<ResInlayProductStock>>().Create();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var service = new ZJDataInfo(client);
            // The three trailing arguments are passed as null.
            res = service.InlayProductStockList(data, null, null, null);
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }

        /// <summary>
        /// 图像搜索
        /// </summary>
        public ResEntity<ResSearchProductByPic> SearchProductByPic(ReqSearchProductByPic data)
        {
            ResEntity<ResSearchProductByPic> res = new ResEntity<ResSearchProductByPic>().Create();
            // Picture search re-verifies on every call and replaces the shared client. No timing
            // is recorded.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }
            var service = new ZJDataInfo(client);
            // The service result is returned directly, without Costtime being set.
            return service.SearchProductByPic(data);
        }

        /// <summary>
        /// 条码搜索
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResSearchProductModel> SearchProductByCode(ReqSearchProductByCodeModel data)
        {
            Stopwatch timeCost = CommonHelper.TimerStart();
            ResEntity<ResSearchProductModel> res = new ResEntity<ResSearchProductModel>();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.成功)
            {
                res.Error(client);
                return res;
            }

            // An empty barcode is rejected before any service object is created, and the failure
            // result carries no Costtime.
            if (data.SearchCode.IsEmpty())
            {
                res.Code = EnumCode.失败;
                res.Msg = "条码不能为空！";
                return res;
            }

            var service = new ZJDataInfo(client);
            // Unlike the other service calls, which pass null, this one passes the verified client
            // as the second argument.
            res = service.SearchProductByCode(data, client);
            res.Costtime = CommonHelper.TimerEnd(timeCost);
            return res;
        }
    }
}
