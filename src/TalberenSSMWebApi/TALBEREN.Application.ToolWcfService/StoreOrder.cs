/*
 * Cart reading for the signed-in user. Each method first makes sure the shared client verification
 * result is present and successful. It then builds a signed ReqGetWinCartList from the caller's
 * filter and the user's identity and calls dataService.GetCartList. GetCartList turns the returned
 * lines into full cart entries, adding product and stock data, a customer role flag and flash-sale
 * prices. GetCartBarcodeList returns only the barcodes of the lines.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 获取购物车列表
        /// </summary>
        /// <param name="data">搜索条件</param>
        /// <returns>t_cart_product集合</returns>
        public ResListEntity<List<ResPlusCartList>> GetCartList(ReqPlusCartList data)
        {
            var res = new ResListEntity<List<ResPlusCartList>>().Create();
            // The client field is verified once and then reused, so later calls on this instance
            // skip verification. Its result decides whether the method runs at all.
            if (client == null) { client = new VerificationHelp().Verification(); }
            if (client.Code != EnumCode.Success)//验证失败
            {
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                ReqGetWinCartList reqData = new ReqGetWinCartList();
                // With a null filter, mapping is skipped and the request carries only the identity
                // fields set below.
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref reqData);
                    if (data.CartIds.IsNotEmptyList()) { reqData.CartIds = data.CartIds.ToArray(); }
                }
                var user = TjCommon.GetUser(client);
                reqData.UserId = user.CustomerId;
                reqData.ParentCustomerEmployeeId = user?.UserId;
                reqData.CustomerEmployeeId = user?.Machine?.MachineId;
                reqData.Device = 34;//设备
                reqData.OnlineMark = user?.Token;//在线token
                reqData.Time = TjCommon.Gettime("0");//不传或者超过前后10分钟 无法链接
                reqData.VerId = "1";//版本编号
                // The sign covers Time, Device, UserId, VerId and OnlineMark, so all of them must
                // be set before this line. Changing any of them afterwards makes the sign stale.
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                var serviceRes = dataService.GetCartList(reqData);
                Utils.WriteLog(" End\t\t " + MethodBase.GetCurrentMethod().Name + " 2", false); ;
                // Only a success code with at least one line goes on to enrichment. Anything else
                // yields an empty list plus the service's code and message.
                if (serviceRes.Code.Equals(Code.成功) && serviceRes.Data.Length > 0)
                {
                    var barcodes = serviceRes?.Data?.Select(t => t.Barcode).ToArray();

                    //组织库存查询条件
                    ReqProductStockList reqProductStockList = new() { Barcodes = barcodes.ToList() };
                    // The stock request is filled from the signed cart request, in addition to the
                    // cart barcodes.
                    CommonMethod.Mapper(reqData, ref reqProductStockList);

                    var service = new ZJDataInfo(client);
                    List<ResProductList> productData = new();
                    // productData is filled by reference and used with the stock result when
                    // converting. The raw cart lines are passed along as well.
                    var productStockRes = service.ProductStockList(reqProductStockList, ref productData, resWinCarts: serviceRes?.Data?.ToList());
                    // A stock lookup failure ends the call with null Data and the stock service's
                    // code and message, not the cart's.
                    if (productStockRes.Code != EnumCode.Success)//获取商品详情数据失败
                    {
                        res.Data = null;
                        res.Code = productStockRes.Code;
                        res.Msg = productStockRes.Msg;
                        return res;
                    }

                    var searchExpendModel = new SearchExpendModel();
                    // The Four9ToThree9Mark role flag is read as a bool and handed to the
                    // converter through searchExpendModel.
                    searchExpendModel.Four9ToThree9Mark = new ZJCommonInfo(client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                    res.Data = OwnDataConvert.ResToCartList(serviceRes.Data.ToList(), productData, productStockRes.Data, reqData.Device, searchExpendModel: searchExpendModel);

                    var goodsIds = res.Data.Select(n => n.GoodsId);
                    var flashSaleInfo = new ActivityInfo(client).GetFlashSaleInfo(goodsIds);
                    if (flashSaleInfo?.Count > 0)//判断是否有秒抢活动
                    {
                        foreach (var item in res.Data)
                        {
                            //判断购物车是否包含参与秒抢商品
                            if (flashSaleInfo.Any(n => n.ProductId == item.GoodsId))
                            {
                                // Only the first matching flash sale is used. OriginalPrice must
                                // be captured before SellPrice is overwritten: with SellPrice 120
                                // and PriceValue 99, OriginalPrice becomes 120 and SellPrice
                                // becomes 99.
                                item.FlashSale = flashSaleInfo.Where(n => n.ProductId == item.GoodsId).FirstOrDefault();
                                item.FlashSale.OriginalPrice = item.SellPrice;
                                item.SellPrice = Convert.ToDouble(item.FlashSale.PriceValue);
                                // A flash-sale line carries no gold weight and no extra fee price.
                                item.GoldWeight = 0;
                                item.SaleOtherFeePrice = 0;
                            }
                        }
                    }
                    // RecordCount and Costtime are only set on this path. The empty branch leaves
                    // them at their defaults.
                    res.RecordCount = res.Data.Count();

                    res.Costtime = CommonHelper.TimerEnd(watch);
                    Utils.WriteLog("used " + res.Costtime + "\t " + MethodBase.GetCurrentMethod().Name + " ", false);
                }
                else
                {
                    res.Data = new List<ResPlusCartList>();
                }
                // On both paths the final code and message come from the cart service.
                res.Code = serviceRes.Code;
                res.Msg = serviceRes.Msg;
                return res;
            }
            catch (Exception ex)
            {
                // The error message gets the serialized request filter appended for diagnosis.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }


        /// <summary>
        /// 获取购物车条码集合
        /// </summary>
        /// <param name="data">搜索条件</param>
        /// <returns>出错返回null</returns>
        public ResEntity<List<string>> GetCartBarcodeList(ReqPlusCartList data)
        {
            var res = new ResEntity<List<string>>().Create();
            if (client == null) { client = new VerificationHelp().Verification(); }
            if (client.Code != EnumCode.Success)//验证失败
            {
                res.Error(client);
                return res;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                ReqGetWinCartList reqData = new ReqGetWinCartList();
                if (data != null)
                {
                    CommonMethod.Mapper(data, ref reqData);
                    if (data.CartIds.IsNotEmptyList()) { reqData.CartIds = data.CartIds.ToArray(); }
                }
                var user = TjCommon.GetUser(client);
                reqData.UserId = user.CustomerId;
                reqData.ParentCustomerEmployeeId = user?.UserId;
                reqData.CustomerEmployeeId = user?.Machine?.MachineId;
                reqData.Device = 34;//设备
                reqData.OnlineMark = user?.Token;//在线token
                reqData.Time = TjCommon.Gettime("0");//不传或者超过前后10分钟 无法链接
                reqData.VerId = "1";//版本编号
                reqData.Sign = ValidateHelper.GetOutSign(reqData.Time, reqData.Device, reqData.UserId, reqData.VerId, reqData.OnlineMark);
                var basbcrox = dataService.GetCartList(reqData);

                Utils.WriteLog(" End\t\t " + MethodBase.GetCurrentMethod().Name + " 2", false); ;
                // Data stays null unless barcodes are found, including when the service succeeds
                // with an empty cart.
                res.Data = null;
                if (basbcrox.Code.Equals(Code.成功) && basbcrox.Data.Length > 0)
                {
                    // Barcodes are taken in cart order and not deduplicated, so a barcode in two
                    // lines appears twice.
                    var barcodes = basbcrox?.Data?.Select(t => t.Barcode).ToList();
                    if (barcodes.IsNotEmptyList())
                    {
                        res.Data = barcodes;
                        res.RecordCount = barcodes.Count();
                        res.Code = EnumCode.Success;
                        res.Msg = "获取成功";
                        return res;
                    }
                }
                // Reached when the cart call failed or returned no lines, so the service's own
                // code and message are passed through.
                res.Code = basbcrox.Code;
                res.Msg = basbcrox.Msg;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }
    }
}
