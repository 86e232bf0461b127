/*
 * Queries product stock from a remote service and turns it into priced stock rows for the calling
 * customer. The request is filled from the input, stamped with the user's id, device, token, time
 * and a signature, and then sent. Matching product details are loaded for the returned product
 * ids, or for the cart's goods ids when cart items are passed. Gold prices, customer price rates,
 * a role flag and active activity settings feed one conversion step. Flash sale prices are then
 * laid over the result.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using zbs_Client_References;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 找金网数据获取
    /// </summary>
    public partial class ZJDataInfo
    {
        /// <summary>
        /// 查看库存
        /// </summary>
        /// <param name="data"></param>
        /// <param name="resProductLists"></param>
        /// <param name="Client"></param>
        /// <param name="resWinCarts"></param>
        /// <returns></returns>
        public ResListEntity<List<ResProductStockList>> ProductStockList(ReqProductStockList data, ref List<ResProductList> resProductLists, RequestHead<ClientEntity> Client = null, List<zbs_Client_References.ICyteVexOrderApiServiceReference.ResWinCartList> resWinCarts = null)
        {
            var res = new ResListEntity<List<ResProductStockList>>().Create();
            if (Client != null)
            {
                // The class-level client is replaced only when a caller supplies one; otherwise
                // the instance's existing client drives the user, device and cache lookups below.
                client = Client;
            }
            var req = new ReqWinProductStockList();
            try
            {
                if (data.IsNotEmpty())
                {
                    // Fields with matching names are copied from the input; the barcode list is
                    // then set separately as an array.
                    CommonMethod.Mapper(data, ref req);
                    if (data.Barcodes.IsNotEmptyList())
                    {
                        req.Barcodes = data.Barcodes.ToArray();
                    }
                }

                var userInfo = TjCommon.GetUser(client);
                req.UserId = userInfo.CustomerId;
                req.Device = (int)TjCommon.GetDevice(client.plat);
                req.OnlineMark = userInfo.Token;
                req.Time = TjCommon.Gettime("0", 6);
                req.VerId = 1.ToString();
                // The signature is built from the time, device, user id, version and token, so it
                // must be computed after all of them are set.
                req.Sign = ValidateHelper.GetOutSign(req.Time, req.Device, req.UserId, req.VerId, req.OnlineMark);
                var resList = dataClient.ProductStockList(req);
                if ((int)resList.Code == 0)
                {
                    // Cart items alone are enough to continue, even when the stock query returned
                    // no rows.
                    if (resList.Data.Length > 0 || resWinCarts != null)
                    {
                        //根据商品ID去查询pc端接口信息
                        var proIds = resList.Data?.Select(t => t.ProductId).Distinct().ToList();
                        // Cart goods ids take precedence over stock product ids; for example, cart
                        // goods A, A, B give the id list A, B.
                        List<string> pIds = resWinCarts?.Select(t => t.GoodsId).Distinct().ToList() ?? proIds;
                        ReqProductList prolist = new ReqProductList() { ProductSearch = new ProductSearch() { ProductId = pIds, Platform = 1 } };
                        CommonMethod.Mapper(req, ref prolist);
                        var resProLableEntity = ProductListTmp(prolist, client);
                        // A failed product lookup ends the call with that lookup's code and
                        // message and no data; the ref list is left unchanged.
                        if (resProLableEntity.Code != Learun.Util.EnumCode.Common_Success)
                        {
                            res.Data = null;
                            res.Code = resProLableEntity.Code;
                            res.Msg = resProLableEntity.Msg;
                            return res;
                        }
                        // The caller gets the looked-up product details through the ref parameter.
                        resProductLists = resProLableEntity.Data;
                        var userConfig = dataService.GetAccountInfo(userInfo.CustomerId);
                        // Without account data the call stops with an error after logging the
                        // input; the default entity built here is not used further.
                        if (userConfig == null)
                        {
                            userConfig = new ClientCustomerMainEntity() { PlusMark = 0 };
                            LogCommon.GetRequestJson(2, Learun.Util.Operat.OperationType.Query, "ClientCustomerMainEntity_" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name, data.ToJson());
                            res.Code = EnumCode.Error;
                            res.Msg = "用户数据获取失败，请确认无误";
                            return res;
                        }
                        // The plus mark is always set to the distributor value, whatever the
                        // account data held.
                        userConfig.PlusMark = (int)SearchConfig.PlusMark.Distributor;
                        ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                        var baseGoldList = zJCommonInfo.GetBaseGoldPrice().Data;
                        var addPriceList = new List<ClientAddPriceModel>();
                        var redisKey = TjCommon.ZJPrefix + "AddPriceModel_" + userInfo.CustomerEnCode;
                        bool isSetCache = SPValueParam.SPValueCommon(null,redisCache,false);
                        addPriceList = zJCommonInfo.GetCustomerPriceRate(null, baseGoldList, client).Data?.ClientAddPriceList;
                        // The price rates are always fetched from the service; they are written to
                        // the cache only when caching is enabled and the list has entries.
                        if (isSetCache && addPriceList.IsNotEmptyList())
                        {
                            redisCache.WriteCache(addPriceList, redisKey, DateTime.Now.AddMinutes(DataExpireTime));
                        }
                        var kz = new SearchExpendModel();
                        kz.Four9ToThree9Mark = zJCommonInfo.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = SearchConfig.ChannelId.Four9ToThree9Mark.ToString() }).Data.ToBool();
                        var activityInfo = new ActivityInfo(client);

                        var activityConfigInfo = activityInfo.GetSpecialMainAndConfig(true).Item2;//查询启用的 
                        // Stock rows, product details, gold prices, price rates, account settings,
                        // cart items, the role flag and activity settings are merged into the
                        // priced stock list.
                        var proStockLists = OwnDataConvert.ResProductStockList(resList.Data.ToList(), resProductLists, baseGoldList, addPriceList, userConfig, resWinCarts, kz, activityConfigInfo);
                        //限时抢购价格处理
                        //查询当前存在的限时抢购活动
                        var flashSales = activityInfo.GetFlashSaleInfo(proStockLists.Select(n => n.ProductId));
                        if (flashSales?.Count > 0)
                        {
                            foreach (var item in proStockLists)
                            {
                                // For a product in a flash sale, the current price is kept as the
                                // original price and replaced by the sale price; for example, a
                                // sell price of 100 with a sale value of 80 gives an original
                                // price of 100 and a sell price of 80.
                                if (flashSales.Any(n => n.ProductId == item.ProductId))
                                {
                                    var flashInfo = flashSales.Where(n => n.ProductId == item.ProductId).FirstOrDefault();
                                    item.OriginalPrice = item.SellPrice;
                                    item.MarketPrice = flashInfo.MarketPrice;
                                    item.SellPrice = Convert.ToDouble(flashInfo.PriceValue);
                                }
                            }
                        }

                        res.Data = proStockLists;
                        // The record count comes from the remote stock response, not from the
                        // length of the converted list.
                        res.RecordCount = resList.RecordCount;
                    }
                    else
                    {
                        res.Data = new List<ResProductStockList>();
                    }
                }
                else
                {
                    res.Data = new List<ResProductStockList>();
                }
                // The remote code and message are copied on every path that reaches here,
                // including the empty-list branches; the early returns above skip this.
                res.Code = resList.Code;
                res.Msg = resList.Msg;
            }
            catch (Exception ex)
            {
                // Any exception is recorded with the serialized input data appended to its
                // message, under this method's name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
    }
}
