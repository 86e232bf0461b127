/*
 * Reads a customer's shopping cart from the order service and returns it either as enriched cart
 * lines or as a plain barcode list. Both methods verify the shared client field only while it is
 * null, build a signed ReqGetWinCartList from the caller's filter plus the current user's
 * identity, and call dataService.GetCartList. GetCartList then adds stock and product data, a
 * customer role flag and flash-sale prices to each line. Failures are reported through the
 * response's code and message, and exceptions are caught rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using CommonHelper = Learun.Util.CommonHelper;
using Learun.Util;
using Learun.Util.Common;
using zbs_Client_References;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单系统新增购物车接口
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        /// <summary>
        /// 3.1.2.	购物车列表
        /// </summary>
        /// <param name="data">购物车查询条件</param>
        /// <returns></returns>
        public ResListEntity<List<ResPlusCartList>> GetCartList(ReqPlusCartList data)
        {
            var response = new ResListEntity<List<ResPlusCartList>>().Create();
            // Once client has been assigned it is reused as is, so a non-success verification
            // result makes this method return the client's error at once.
            if (client == null)
            {
                var verificationHelp = new VerificationHelp();
                client = verificationHelp.Verification();
            }
            if (client.Code != EnumCode.Success) { response.Error(client); return response; }
            var timer = CommonHelper.TimerStart();
            try
            {
                var req = new ICyteVexOrderApiServiceReference.ReqGetWinCartList();
                if (data != null)
                {
                    // When data is null, req carries only the access parameters set below. CartIds
                    // is copied separately as an array, and only when the list has items.
                    CommonMethod.Mapper(data, ref req);
                    if (data.CartIds.IsNotEmptyList())
                    {
                        req.CartIds = data.CartIds.ToArray();
                    }
                }

                #region 添加访问参数

                // The sign below is computed from Time, Device, UserId, VerId and OnlineMark, so
                // all five must be set before it. Changing any of them after the sign is built
                // would leave a stale signature.
                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user?.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user?.Token;
                req.Time = TjCommon.Gettime();
                req.VerId = "1";

                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                #endregion

                var result = dataService.GetCartList(req);
                Utils.WriteLog($" End\t\t {System.Reflection.MethodBase.GetCurrentMethod().Name} 2");
                // Only a successful call with at least one cart line is enriched. Otherwise Data
                // becomes an empty list, and Code and Msg still come from the service result.
                if (result.Code == ICyteVexOrderApiServiceReference.Code.操作成功 && result.Data.Length > 0)
                {
                    var products = result.Data.Select(t => t.GoodsId).Distinct().ToList();
                    string[] barcodes = result?.Data?.Select(t => t.Barcode)?.ToArray();
                    ReqProductStockList reqProductStockList = new ReqProductStockList()
                    {
                        Barcodes = barcodes.ToList()
                    };
                    // Barcodes are set first, one per cart line, and Mapper then copies the fields
                    // whose names match from the cart request.
                    CommonMethod.Mapper(req, ref reqProductStockList);
                    var data1 = new ZJDataInfoV2(client);
                    var productList = new List<ResProductList>();
                    // ProductStockList fills productList through ref and also receives the raw
                    // cart lines. A non-success stock result ends the call with null Data and the
                    // stock call's code and message.
                    var stockList = data1.ProductStockList(reqProductStockList, ref productList, null, result?.Data?.ToList());
                    if (stockList.Code != EnumCode.Success)
                    {
                        response.Data = null;
                        response.Code = stockList.Code;
                        response.Msg = stockList.Msg;
                        return response;
                    }

                    var searchExpendModel = new SearchExpendModel();
                    // The flag is read from the customer role mark for the channel
                    // "Four9ToThree9Mark" and converted to a bool before it is passed to the
                    // converter.
                    searchExpendModel.Four9ToThree9Mark =
                        new ZJCommonInfo(client)
                            .GetCustomerRoleMark(
                                new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" })
                            .Data.ToBool();
                    // ResToCartList merges the cart lines, productList and the stock data into the
                    // lines that are returned.
                    response.Data = OwnDataConvertV2.ResToCartList(result.Data.ToList(), productList,
                        stockList.Data, req.Device, null, null, null, searchExpendModel);
                    // Flash-sale entries are looked up by the GoodsId of every converted line.
                    var boardList = new ActivityInfo(client).GetFlashSaleInfo(response.Data.Select(n => n.GoodsId));
                    if (boardList?.Count > 0)
                    {
                        foreach (var item in response.Data)
                        {
                            if (boardList.Any(n => n.ProductId == item.GoodsId))
                            {
                                // The first matching entry is used. The old SellPrice must be
                                // saved into OriginalPrice before it is replaced. For example,
                                // SellPrice 120 and PriceValue 99 give OriginalPrice 120 and
                                // SellPrice 99. Reversing the two steps would store the flash
                                // price as the original price.
                                item.FlashSale = boardList.Where(n => n.ProductId == item.GoodsId).FirstOrDefault();
                                item.FlashSale.OriginalPrice = item.SellPrice;
                                item.SellPrice=Convert.ToDouble(item.FlashSale.PriceValue);
                                // Flash-sale lines have GoldWeight and SaleOtherFeePrice set to
                                // zero.
                                item.GoldWeight = 0;
                                item.SaleOtherFeePrice = 0;
                            }
                        }

                    }

                    // RecordCount and Costtime are filled only on this enriched path.
                    response.RecordCount = response.Data.Count();
                    response.Costtime = CommonHelper.TimerEnd(timer);
                    Utils.WriteLog(
                        $"used {response.Costtime}\t {System.Reflection.MethodBase.GetCurrentMethod().Name} ");
                }
                else
                {
                    response.Data = new List<ResPlusCartList>();
                }

                // On every path that gets this far, the service's Code and Msg overwrite the
                // response's. The stock-failure return above skips this.
                response.Code = result.Code;
                response.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                // The serialized request is appended to the exception message so that the failing
                // input is logged with the error.
                response.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()),
                    System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return response;
        }

        /// <summary>
        /// 3.1.3.	购物车订单列表主商品编码
        /// </summary>
        /// <param name="data">购物车查询条件</param>
        /// <returns></returns>
        public ResEntity<List<string>> GetCartBarcodeList(
            ReqPlusCartList data)
        {
            var response = new ResEntity<List<string>>().Create();
            if (client == null)
            {
                var verificationHelp = new VerificationHelp();
                client = verificationHelp.Verification();
            }
            if (client.Code != EnumCode.Success) { response.Error(client); return response; }
            var timer = CommonHelper.TimerStart();
            try
            {
                var req = new ICyteVexOrderApiServiceReference.ReqGetWinCartList();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref req);
                    if (data.CartIds.IsNotEmptyList())
                    {
                        req.CartIds = data.CartIds.ToArray();
                    }
                }

                #region 添加访问参数

                var user = TjCommon.GetUser(client);
                req.UserId = user.CustomerId;
                req.ParentCustomerEmployeeId = user?.UserId;
                req.CustomerEmployeeId = user?.Machine?.MachineId;
                req.Device = 34;
                req.OnlineMark = user?.Token;
                req.Time = TjCommon.Gettime();
                req.VerId = "1";

                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);

                #endregion

                var result = dataService.GetCartList(req);
                Utils.WriteLog($" End\t\t {System.Reflection.MethodBase.GetCurrentMethod().Name} 2");
                // Data stays null unless barcodes are found, unlike GetCartList, which returns an
                // empty list.
                response.Data = null;
                if (result.Code == ICyteVexOrderApiServiceReference.Code.操作成功 && result.Data.Length > 0)
                {
                    // One barcode per cart line, so duplicates are kept. A non-empty list returns
                    // early with its own success message instead of the service's.
                    var barcodeList = result?.Data?.Select(t => t.Barcode)?.ToList();
                    if (barcodeList.IsNotEmptyList())
                    {
                        response.Data = barcodeList;
                        response.RecordCount = barcodeList.Count();
                        response.Code = EnumCode.Success;
                        response.Msg = "获取成功";

                        return response;
                    }
                }
                // Reached when the call failed or returned no barcodes. The service's code and
                // message are passed through with null Data.
                response.Code = result.Code;
                response.Msg = result.Msg;
            }
            catch (Exception ex)
            {
                response.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()),
                    System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            return response;
        }
    }
}
