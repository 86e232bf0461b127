/*
 * Implements the store-order service endpoints: editing and listing a client's shopping cart with
 * stock and member pricing, looking up SF express logistics, and moving orders through confirm,
 * complete, cancel and delete states. Each endpoint first verifies the caller and stores the
 * result in the shared client field, which later helpers and TjCommon.GetUser read. Each endpoint
 * then starts a timer and either delegates to a ZJ* helper or does the work inline. Inline work
 * runs inside a try whose catch turns any exception into an error response carrying the request as
 * JSON. Cart endpoints verify with Verification, while the order endpoints use Verification2.
 */
namespace TALBEREN.Application.ToolWcfService
{
    using TALBEREN.Application.ToolEntity;
    using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
    using TALBEREN.Application.ToolWcfService.Common;
    using TALBEREN.Application.ToolWcfService.Common.Help;
    using TALBEREN.Application.ToolService.WisdomStoreWcfService;
    using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
    using Learun.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 服务请求实现类
    /// </summary>
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        #region 订单


        #region 客户端购物车
        /// <summary>
        /// 编辑购物车
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<string> EditCartToc(ReqEditCart data)
        {
            ResEntity<string> res = new ResEntity<string>().Create();
            // client is an instance field that every endpoint reassigns at the start of its call,
            // so the user lookup below reads this request's caller; any code other than 序列化成功 ends
            // the call with the verification error copied into the response.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.序列化成功)
            {
                res.Error(client);
                return res;
            }

            #region 计时
            CommonHelper.TimerStart();
            #endregion
            try
            {
                // A null or empty CartList is rejected before any lookup, so the loop below always
                // has at least one entry.
                if (data.CartList == null || data.CartList.Count <= 0)
                {
                    res.Code = EnumCode.操作失败;
                    res.Msg = "购物车数组不能为空。";
                    return res;
                }

                ClientEntity clientEntity = TjCommon.GetUser(client);
                // The account id comes from the verified user and overrides the request's value;
                // the device id is replaced by the user's bound machine id only when that id is
                // non-empty, otherwise the request's CustomerEmployeeId is kept.
                data.ParentCustomerEmployeeId = clientEntity.UserId;
                if (clientEntity != null)
                    if (clientEntity.Machine?.MachineId != null)
                        if (clientEntity?.Machine?.MachineId != "")
                        {
                            data.CustomerEmployeeId = clientEntity?.Machine?.MachineId;
                        }

                // At least one of device id and UniqueId must be present, since both scope the
                // cart queries below.
                if (data.CustomerEmployeeId.IsEmpty() && data.UniqueId.IsEmpty())
                {
                    res.Code = EnumCode.操作失败;
                    res.Msg = "设备&账号标识不能为空。";
                    return res;
                }

                if (data.ParentCustomerEmployeeId.IsEmpty())
                {
                    res.Code = EnumCode.操作失败;
                    res.Msg = "账号标识不能为空。";
                    return res;
                }

                Utils.WriteLog($" Begin\t {System.Reflection.MethodBase.GetCurrentMethod().Name} 1", false);
                ClientCartShopIBLL shopcart = new ClientCartShopBLL();
                List<string> cartids = new List<string>();

                // Each entry is handled on its own: quantity zero marks the cart for removal in
                // one batch after the loop, any other quantity is checked against stock and
                // written back.
                foreach (var cart in data.CartList)
                {
                    if (cart.Quantity == 0)
                    {
                        cartids.Add(cart.CartId);
                        continue;
                    }

                    string msg = "库存不足";

                    // The response is set to the stock-shortage failure before the lookups, so
                    // every early return in this iteration reports 库存不足; only a successful pass
                    // flips it back.
                    res.Code = EnumCode.操作失败;
                    res.Msg = msg;
                    List<string> cartIdList = new List<string>
                     {
                         cart.CartId
                     };
                    // Only the row for this CartId is fetched, still filtered by user, device and
                    // UniqueId, so a cart outside that scope yields no product ids.
                    var slist = shopcart.GetCartList(clientEntity.UserId, data.CustomerEmployeeId, cartIdList, data?.UniqueId);
                    List<string> prodids = slist.Select(x => x.GoodsId).ToList();

                    IEnumerable<ResProductList> listproduct = new DataCenter().GetProductList(null, new ProductSearch() { ProductId = prodids });
                    // With no products found the whole call stops here; carts saved in earlier
                    // iterations stay saved and zero-quantity carts collected so far are not
                    // removed.
                    if ((listproduct == null || listproduct.Count() <= 0))
                    {
                        return res;
                    }

                    foreach (var iproduct in listproduct)
                    {
                        var count = iproduct.StockQuantity;
                        // Stock limits apply only to the seven listed price mechanisms: quantity 5
                        // against StockQuantity 3 under PriceMechanismJT ends the call with 库存不足,
                        // while a product under any other mechanism is saved with quantity 5
                        // regardless of stock.
                        if (cart.Quantity > count && (iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismJT || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismTL || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismJC || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismIP || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismYS || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ))
                        {
                            return res;
                        }
                        else
                        {
                            // The cart row is matched back by GoodsId; if none matches, nothing is
                            // saved but the iteration still reports success.
                            var entity = slist.Where(x => x.GoodsId == iproduct.ProductId).FirstOrDefault();
                            if (entity != null)
                            {
                                entity.Quantity = cart.Quantity;
                                shopcart.SaveEntity(entity.CartId, entity);
                            }
                            res.Code = EnumCode.序列化成功;
                            res.Msg = "修改成功";
                            continue;
                        }
                    }

                    res.Code = EnumCode.序列化成功;
                }
                Utils.WriteLog($" Begin\t {System.Reflection.MethodBase.GetCurrentMethod().Name} 2", false);
                // Zero-quantity carts are removed together through EditWinCart, scoped by device
                // id and UniqueId, and its returned text becomes the response message.
                if (cartids.Count > 0)
                {
                    string str = shopcart.EditWinCart(data.CustomerEmployeeId, cartids, data?.UniqueId);
                    res.Msg = str;
                    return res;
                }

            }
            catch (Exception ex)
            {
                // The request is serialized into the error so the failing input is logged
                // alongside the exception text.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 平台端获取购物车列表
        /// Log：2025-03-06
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusCartList>> GetCartListToc(ReqPlusCartList data)
        {
            ResEntity<List<ResPlusCartList>> res = new ResEntity<List<ResPlusCartList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.序列化成功)
            {
                res.Error(client);
                return res;
            }
            #region 计时
            CommonHelper.TimerStart();
            #endregion
            try
            {
                if (data.CustomerEmployeeId.IsEmpty() && data.UniqueId.IsEmpty())
                {
                    res.Code = EnumCode.操作失败;
                    res.Msg = "设备&账号标识不能为空！";
                    return res;
                }

                ClientEntity clientEntity = TjCommon.GetUser(client);
                // Here the account id is the user's CustomerId, while the cart query below still
                // filters by UserId.
                data.ParentCustomerEmployeeId = clientEntity.CustomerId;
                if (data.ParentCustomerEmployeeId.IsEmpty())
                {
                    res.Code = EnumCode.操作失败;
                    res.Msg = "账户标识不能为空。";
                    return res;
                }

                Utils.WriteLog(" End\t\t cbll.GetAccountInfo ", false);

                ClientCartShopIBLL shopcart = new ClientCartShopBLL();
                List<CartShopEntity> list = shopcart.GetCartList(clientEntity.UserId, data.CustomerEmployeeId, data.CartIds, data?.UniqueId).ToList();

                // An empty cart is not an error: the call succeeds with null Data and 查无数据, and
                // none of the pricing lookups run.
                if (!list.IsNotEmptyList())
                {
                    res.Data = null;
                    res.Code = EnumCode.序列化成功;
                    res.Msg = "查无数据";
                    return res;

                }

                //用户对应商品列表
                List<string> sptxm = list.Select(x => x.Barcode).ToList();

                //库存商品列表
                List<string> productids = list.Select(x => x.GoodsId).ToList();

                // 1. 获取商品库存列表（List<ResProductList>库存商品列表）
                var prodres = new ZJDataInfoV2(client).ProductStockListV2(new ReqProductStockList { Barcodes = sptxm.ToList() });

                // Stock rows are fetched by barcode; a failure there is passed through with its
                // own code and message and no cart list is built.
                if (prodres.Code != EnumCode.序列化成功)
                {
                    res.Data = null;
                    res.Code = prodres.Code;
                    res.Msg = prodres.Msg;
                    return res;
                }

                List<ResProductStockList> plist = prodres.Data;

                // 2. 获取PLUS账户信息（包括黄金奖励系数）
                CustomerPlusEntity plusEntity = dataCenter.GetAccountPLUSInfoForUserId(clientEntity.UserId);

                // 3. 获取会员等级信息
                CertificateEntity certificateInfo = new CertificateEntity();
                // Without a PLUS record or certificate id, certificateInfo stays an empty
                // CertificateEntity and the album price list below stays empty, so the converter
                // receives non-null inputs either way.
                if (plusEntity != null && !plusEntity.PlusCertificateId.IsEmpty())
                {
                    certificateInfo = dataCenter.GetCertificateEntity(plusEntity.PlusCertificateId);
                }
                // 4. 获取商品信息（计算黄金价格）
                List<ResProductList> listproduct = dataCenter.GetProductList(null, new ProductSearch() { ProductId = productids }).ToList();

                // 5. 获取商品明细信息（会员等级价格）
                List<CertificateAlbumsProductEntity> listCertificationAlbumsProducts = new List<CertificateAlbumsProductEntity>();
                if (plusEntity != null && !plusEntity.PlusCertificateId.IsEmpty())
                {
                    listCertificationAlbumsProducts = dataCenter.GetCertificateAlbumsOrderList(productids, plusEntity.PlusCertificateId).ToList();
                }

                // 6. 获取阶梯价格规则列表
                var ladderPriceRuleList = dataCenter.GetStockExpansionList(plist.Select(x => x.StockId).ToList());

                // 7. 获取当前金价列表
                List<ResGetGoldPrice> listPrice = new ZJCommonInfo(client).GetBaseGoldPrice().Data;

                // 创建数据转换器并处理数据
                var dataConverter = new ZJDataInfoV2(client);
                // ResToCartListV2 joins every lookup above: cart rows, stock rows, certificate,
                // products, album prices, ladder rules, gold prices and the PLUS account.
                var result = OwnDataConvertV2.ResToCartListV2(list, plist, 8, certificateInfo, listproduct, listCertificationAlbumsProducts, ladderPriceRuleList, listPrice, null, null, plusEntity);
                res.Data = result;

                Utils.WriteLog($" Begin\t {System.Reflection.MethodBase.GetCurrentMethod().Name} 2", false);
                // RecordCount is the number of cart rows read, not the length of the converted
                // result.
                res.RecordCount = list.Count();
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
        #region 顺丰相关操作


        /// <summary>
        /// 获取物流信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResExpressInfo> GetExpressInfoSF(ReqPlusOrderEntry data)
        {
            // Unless verification fails, this response is replaced by the one the helper returns.
            ResEntity<ResExpressInfo> res = new ResEntity<ResExpressInfo>();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.序列化成功)
            {
                res.Error(client);
                return res;
            }
            #region 计时
            // The stopwatch starts after verification, so Costtime on the helper's response covers
            // only the express lookup.
            System.Diagnostics.Stopwatch sp = CommonHelper.TimerStart();
            #endregion
            res = new ZJCommonInfo(client).GetExpressInfoSF(data, client);

            #region 记录使用时间
            res.Costtime = CommonHelper.TimerEnd(sp);
            #endregion

            return res;
        }

        #endregion

        #region 订单管理操作
        /// <summary>
        /// 订单状态转换接口
        /// Log:2025-03-06
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ApiTransferOrder(ReqConversionOrder data)
        {
            ResEntity res = new ResEntity().Create();
            // Order endpoints verify with Verification2 rather than the Verification used by the
            // cart and express endpoints.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.序列化成功)
            {
                res.Error(client);
                return res;
            }
            #region 计时
            System.Diagnostics.Stopwatch sp = CommonHelper.TimerStart();
            #endregion
            // Conversion logic lives in ZJOrderInfoV2; this method only verifies, delegates and
            // stamps the elapsed time on the returned response.
            res = new ZJOrderInfoV2(client).ApiTransferOrder(data);
            #region 记录使用时间
            res.Costtime = CommonHelper.TimerEnd(sp);
            #endregion
            return res;
        }

        /// <summary>
        /// 订单状态编辑-V2
        /// Log:2025-03-06-同大类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ApiEditOrderStatus(ReqConversionOrder data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.序列化成功)
            {
                res.Error(client);
                return res;
            }
            #region 计时
            System.Diagnostics.Stopwatch sp = CommonHelper.TimerStart();
            #endregion
            try
            {
                var user = TjCommon.GetUser(client);
                //操作内容①
                if (data.OrderId.IsEmpty())
                {
                    res.Msg = "订单Id不能为空！";
                    res.Code = EnumCode.操作失败;
                    return res;
                }

                //操作内容②
                var cbll = new StoreClientOrderBLL();
                var entity = cbll.GetEntity(data.OrderId);

                // An unknown OrderId ends the call here, before any flag is read.
                if (entity.IsEmpty())
                {
                    res.Code = EnumCode.操作失败;
                    res.Msg = "订单不存在！";
                    return res;
                }

                //操作内容③
                //确认
                if (data.ConfirmMark == 1)
                {
                    // Flags are checked in the order confirm, complete, cancel, delete, and
                    // confirm, complete and a successful cancel each return at once, so one call
                    // applies at most one of them: state 1 with ConfirmMark and CompleteMark both
                    // 1 only moves to 2. Confirm is allowed only from state 1.
                    if (entity.OrderState != 1)
                    {
                        res.Code = EnumCode.操作失败;
                        res.Msg = "当前定单状态不能确认。";
                        return res;
                    }

                    entity.OrderState = 2;
                    entity.ConfirmDate = DateTime.Now;
                    cbll.SaveEntity(data.OrderId, entity);
                    return res;
                }

                //操作内容④
                //完成
                if (data.CompleteMark == 1)
                {
                    // Completion is allowed only from state 2 and moves the order to 3 with
                    // CompleteDate set.
                    if (entity.OrderState == 2)
                    {
                        entity.OrderState = 3;
                        entity.CompleteDate = DateTime.Now;
                        cbll.SaveEntity(data.OrderId, entity);
                        return res;
                    }
                    else
                    {
                        res.Code = EnumCode.操作失败;
                        res.Msg = "当前定单状态不能完成。";
                        return res;
                    }
                }

                //操作内容⑤
                //取消
                if (data.EnabledMark == 1)
                {
                    // When the order is already in state 4 or disabled, nothing changes and
                    // execution falls through, so a request that also sets DeleteMark can delete
                    // an already cancelled order.
                    if (entity.OrderState != 4 && entity.EnabledMark != 0)
                    {
                        entity.OrderState = 4;
                        entity.EnabledDate = DateTime.Now;
                        entity.EnabledMark = 0;
                        cbll.SaveEntity(data.OrderId, entity);
                        res.Code = EnumCode.序列化成功;
                        res.Msg = "取消成功！";
                        return res;
                    }
                }

                //操作内容⑥
                //删除
                if (data.DeleteMark == 1)
                {
                    // Deletion is a soft delete, allowed only for a disabled or state-4 order; it
                    // sets DeleteMark and EnabledMark on the saved entity rather than removing the
                    // row.
                    if (entity.EnabledMark == 0 || entity.OrderState == 4)
                    {
                        entity.DeleteMark = 1;
                        entity.DeleteDate = DateTime.Now;
                        entity.EnabledMark = 0;
                        cbll.SaveEntity(data.OrderId, entity);
                    }
                    else
                    {
                        res.Code = EnumCode.操作失败;
                        res.Msg = "只有取消的定单才能删除。";
                        return res;
                    }
                }

                // Reached after a delete or when no flag caused a return, so a request with no
                // flags set also reports 操作成功.
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            #region 记录使用时间
            // Only this path records Costtime; the early returns inside the try leave it unset.
            res.Costtime = CommonHelper.TimerEnd(sp);
            #endregion
            return res;
        }
        #endregion
    }

    #endregion
}
