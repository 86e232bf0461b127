/*
 * Serves a store's order and cart requests. Every method first checks the caller through
 * VerificationHelp and stores the result in the class-level client field, which later helper calls
 * read. EditCartToc updates quantities in a salesperson's cart: it checks each item against
 * product stock and deletes items whose quantity is zero. GetCartListToc loads cart rows and
 * combines them with stock, franchise certificate, product, storage-location, gold-price and shop
 * data to build the cart view. The express and transfer methods pass their requests straight to
 * helper classes and record the elapsed time, while ApiEditOrderStatus applies order state changes
 * stored through StoreClientOrderBLL.
 */
using TALBEREN.Application.ToolEntity;

using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;
using static TALBEREN.Application.ToolEntity.ClientEntity;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单需求接口
    /// </summary>
    public partial class StoreOrder : IStoreOrder
    {
        /// <summary>
        /// 修改业务员购物车
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<string> EditCartToc(ReqEditCart data)
        {
            ResEntity<string> response = new ResEntity<string>().Create();
            // Verification result is stored in the shared client field, which TjCommon.GetUser and
            // the later data helpers read, so it must be set before them.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.success)
            {
                response.Error(client);
                return response;
            }
            CommonHelper.TimerStart();
            try
            {
                // An empty cart list is rejected before any user lookup or database work.
                if (data.CartList == null || data.CartList.Count <= 0)
                {
                    response.Code = EnumCode.validation;
                    response.Msg = "购物车数组不能为空。";
                    return response;
                }
                ClientEntity userId = TjCommon.GetUser(client);

                // The account identifier always comes from the logged-in user's UserId, so any
                // value sent by the caller is overwritten.
                data.ParentCustomerEmployeeId = userId.UserId;

                //这里是刷机
                if (userId != null)
                {
                    // A user bound to a machine with a non-empty MachineId has that id replace the
                    // caller's CustomerEmployeeId. Otherwise the request's own value is kept.
                    if (userId?.Machine?.MachineId != null)
                    {
                        if (userId?.Machine?.MachineId != "")
                        {
                            data.CustomerEmployeeId = userId?.Machine?.MachineId;
                        }

                    }
                }
                //设备标识和登录机标识不能为空


                if (data.CustomerEmployeeId.IsEmpty() && data.UniqueId.IsEmpty())
                {
                    // Reached only when both the device identifier and the UniqueId are empty.
                    // Either one alone is enough to go on.
                    response.Code = EnumCode.validation;
                    response.Msg = "设备&账号标识不能为空。";
                    return response;
                }
                if (data.ParentCustomerEmployeeId.IsEmpty())
                {
                    response.Code = EnumCode.validation;
                    response.Msg = "账号标识不能为空。";
                    return response;
                }
                Utils.WriteLog($" Begin\t { System.Reflection.MethodBase.GetCurrentMethod().Name} 1", false);
                var iCBLL = new ClientCartShopBLL();

                // Carts set to quantity 0 are collected here and deleted together after the loop
                // instead of being stock-checked.
                List<string> delCartIds = new List<string>();

                //校验库存
                foreach (var item in data.CartList)
                {
                    if (item.Quantity == 0)
                    {
                        delCartIds.Add(item.CartId);
                        continue;
                    }
                    // The response is preset to the insufficient-stock error, so any return inside
                    // this iteration reports it. It becomes success only once a product has been
                    // processed.
                    string errMsg = "库存不足";
                    response.Code = EnumCode.validation;
                    response.Msg = errMsg;
                    List<string> proIds = new List<string>();
                    proIds.Add(item.CartId);
                    // Fetches only the cart row for this one CartId, scoped by user, device id and
                    // UniqueId, to learn which goods it holds.
                    IEnumerable<CartShopEntity> names = iCBLL.GetCartList(userId.UserId, data.CustomerEmployeeId, proIds, data?.UniqueId);
                    List<string> productIds = names.Select(x => x.GoodsId).ToList();
                    //调用货品查询
                    IEnumerable<ResProductList> pRes = new DataCenter().GetProductList(null, new ProductSearch()
                    {
                        ProductId = productIds
                    });
                    // No matching product ends the whole call with the stock error. Zero-quantity
                    // carts gathered so far are then not deleted.
                    if (pRes == null || pRes.Count() <= 0)
                    {
                        return response;
                    }
                    foreach (var iproduct in pRes)
                    {
                        int stock = iproduct.StockQuantity; //存货量
                        // Stock limits the quantity only for the listed price mechanisms, and
                        // other mechanisms skip the check. Example: quantity 5 and stock 3 under
                        // PriceMechanismJT returns the error, but under a mechanism not listed the
                        // save goes ahead.
                        if (item.Quantity > stock && (iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismJT || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismTL || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismJC || iproduct.PriceMechanismId== EnumPriceMechanism.PriceMechanismIP || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismYS || iproduct.PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ))//需要限定货品定价机制 除现金交易例外
                        {
                            return response;
                        }
                        // Matches the cart row by GoodsId, writes the new quantity and saves it
                        // under the row's own CartId.
                        var cartInfo = names.Where(x => x.GoodsId == iproduct.ProductId).FirstOrDefault();
                        if (cartInfo != null)
                        {
                            cartInfo.Quantity = item.Quantity;
                            iCBLL.SaveEntity(cartInfo.CartId, cartInfo);
                        }
                        response.Code = EnumCode.success;
                        response.Msg = "修改成功";
                        // The break means only the first product returned is checked and saved for
                        // each cart item.
                        break;
                    }
                    response.Code = EnumCode.success;
                }
                Utils.WriteLog($" Begin\t { System.Reflection.MethodBase.GetCurrentMethod().Name} 2", false);
                // Deletions run last and go through the device-level CustomerEmployeeId. The
                // message becomes EditWinCart's returned string, and the code keeps whatever the
                // loop set last.
                if (delCartIds.Count > 0)
                {
                    string res = iCBLL.EditWinCart(data.CustomerEmployeeId, delCartIds, data?.UniqueId);
                    response.Msg = res;
                    return response;
                }
            }
            catch (Exception ex)
            {
                // The request is serialized into the error so the failing input can be seen in the
                // response and log.
                response.Error(new System.Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Falling through here means no deletions were needed, so the message from the last
            // updated item ("修改成功") is returned.
            return response;
        }
        /// <summary>
        /// 获取业务购物车购物车列表复杂型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResPlusCartList>> GetCartListToc(ReqPlusCartList data)
        {
            ResEntity<List<ResPlusCartList>> response = new ResEntity<List<ResPlusCartList>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.success)
            {
                response.Error(client);
                return response;
            }
            CommonHelper.TimerStart();
            try
            {
                // Unlike EditCartToc, this check runs before the user lookup, and no machine id
                // replaces the caller's CustomerEmployeeId.
                if (data.CustomerEmployeeId.IsEmpty() && data.UniqueId.IsEmpty())
                {
                    response.Code = EnumCode.validation;
                    response.Msg = "设备&账号标识不能为空！";
                    return response;
                }

                ClientEntity userId = TjCommon.GetUser(client);

                // The account identifier here is the user's CustomerId, not UserId, so a user
                // without a CustomerId fails the check below.
                data.ParentCustomerEmployeeId = userId.CustomerId;

                if (data.ParentCustomerEmployeeId.IsEmpty())
                {
                    response.Code = EnumCode.validation;
                    response.Msg = "账户标识不能为空。";
                    return response;
                }

                Utils.WriteLog($" End\t\t cbll.GetAccountInfo ", false);
                var items = new ClientCartShopBLL().GetCartList(userId.UserId, data.CustomerEmployeeId, data.CartIds, data?.UniqueId).ToList();
                if (items.IsNotEmptyList())
                {
                    // Cart barcodes drive the stock query, and GoodsIds drive the product lookup
                    // further down.
                    List<string> barcodes = items.Select(q => q.Barcode).ToList();
                    List<string> pds = items.Select(q => q.GoodsId).ToList();
                    ReqProductStockList qData = new ReqProductStockList()
                    {
                        Barcodes = barcodes.ToList()
                    };
                    //转换类型-查询库存
                    var response1 = new ZJDataInfo(client).ProductStockListV2(qData);
                    // A failed stock query returns its own code and message with no data.
                    if (response1.Code != EnumCode.success)
                    {
                        response.Data = null;
                        response.Code = response1.Code;
                        response.Msg = response1.Msg;
                        return response;
                    }
                    var list = response1.Data;

                    // The franchise account may be missing. In that case the certificate stays an
                    // empty new entity and the album list stays empty, and both are still passed
                    // to the converter.
                    CustomerPlusEntity plusAccountEntity = dataCenter.GetAccountPLUSInfoForUserId(userId.UserId);

                    //加盟证书info
                    CertificateEntity plusCertificateEntity = new CertificateEntity();
                    if (plusAccountEntity != null && !plusAccountEntity.PlusCertificateId.IsEmpty())
                    {
                        plusCertificateEntity = dataCenter.GetCertificateEntity(plusAccountEntity.PlusCertificateId);
                    }
                    //加盟商证书类型拆分商品表
                    Pagination pagination = null;
                    var productList = dataCenter.GetProductList(pagination, new ProductSearch()
                    {
                        ProductId = pds
                    }).ToList();
                    //加盟商证书下相册内容
                    var albumsBomList = new List<CertificateAlbumsProductEntity>();
                    if (plusAccountEntity != null && !plusAccountEntity.PlusCertificateId.IsEmpty())
                    {
                        albumsBomList = dataCenter.GetCertificateAlbumsOrderList(pds, plusAccountEntity.PlusCertificateId)
                            .ToList();
                    }
                    //查询货位扩展属性
                    var stockIds = list.Select(q => q.StockId).ToList();
                    var stockExpansionList = dataCenter.GetStockExpansionList(stockIds);

                    //查询行情数据用来补充差价
                    List<ResGetGoldPrice> resGetGoldPrices = new ZJCommonInfo(client).GetBaseGoldPrice(null, null).Data;
                    ZJDataInfo zJDataInfo = new ZJDataInfo(client);
                    // Both price add-on models and shop search settings come from the same
                    // ZJDataInfo instance built on the current client.
                    List<ClientAddPriceModel> clientAddPriceModels = zJDataInfo.GetClientAddPriceModels();
                    //ShopId
                    List<ShopSearchSetting> shopSearchSetting = zJDataInfo.GetShopSearchSetting(null);
                    // Every lookup above is merged per cart row by OwnDataConvert.ResToCartListV2,
                    // which produces the response list.
                    var cartList = OwnDataConvert.ResToCartListV2(items, list, 8, plusCertificateEntity, productList, albumsBomList, stockExpansionList, resGetGoldPrices, shopSearchSetting, clientAddPriceModels, plusAccountEntity);
                    response.Data = cartList;
                }
                else
                {
                    // An empty cart is a success with null Data and no RecordCount.
                    response.Data = null;
                    response.Code = EnumCode.success;
                    response.Msg = "查无数据";
                    return response;
                }
                Utils.WriteLog($" Begin\t { System.Reflection.MethodBase.GetCurrentMethod().Name} 2", false);
                // RecordCount counts the raw cart rows, not the converted list entries.
                response.RecordCount = items.Count;
                response.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                response.Error(new System.Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return response;
        }

        /// <summary>
        /// 获得顺丰物理可达信息接口
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResExpressInfo> GetExpressInfoSF(ReqPlusOrderEntry data)
        {
            var response = new ResEntity<ResExpressInfo>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.success)
            {
                response.Error(client);
                return response;
            }
            var timer = CommonHelper.TimerStart();
            // The helper's response replaces the local one entirely, and only Costtime is added
            // afterwards.
            response = new ZJCommonInfo(client).GetExpressInfoSF(data, client);
            response.Costtime = CommonHelper.TimerEnd(timer);
            return response;
        }
        /// <summary>
        /// 云端转换订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ApiTransferOrder(ReqConversionOrder data)
        {
            ResEntity response = new ResEntity().Create();
            // Order transfer uses Verification2 rather than the Verification used by the cart
            // methods.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.success)
            {
                response.Error(client);
                return response;
            }
            var timer = CommonHelper.TimerStart();
            // Passes the request unchanged to ZJOrderInfo and returns its response with the
            // elapsed time added.
            response = new ZJOrderInfo(client).ApiTransferOrder(data);
            response.Costtime = CommonHelper.TimerEnd(timer);
            return response;
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity ApiEditOrderStatus(ReqConversionOrder data)
        {
            ResEntity response = new ResEntity().Create();
            // Order state changes also check the caller through Verification2.
            client = new VerificationHelp().Verification2();
            if (client.Code != EnumCode.success)
            {
                response.Error(client);
                return response;
            }
            var timer = CommonHelper.TimerStart();

            try
            {
                var userId = TjCommon.GetUser(client);
                if (data.OrderId.IsEmpty())
                {
                    response.Msg = "订单Id不能为空！";
                    response.Code = EnumCode.validation;
                    return response;
                }
                var sto = new StoreClientOrderBLL();
                var odd = sto.GetEntity(data.OrderId);
                // A missing order stops the call before any flag is read.
                if (odd.IsEmpty())
                {
                    response.Code = EnumCode.validation;
                    response.Msg = "订单不存在！";
                    return response;
                }
                //确认状态1 待收货2 已完成3  取消4
                if (data.ConfirmMark == 1)//确认表示仓库已发货客户待收货
                {
                    // Confirm moves state 1 to 2 and stamps ConfirmDate. Any other current state
                    // is rejected.
                    if (odd.OrderState != 1)//必须是未发货的才能确认
                    {
                        response.Code = EnumCode.validation;
                        response.Msg = "当前定单状态不能确认。";
                        return response;
                    }
                    odd.OrderState = 2;
                    odd.ConfirmDate = DateTime.Now;
                    sto.SaveEntity(data.OrderId, odd);
                    // Early returns like this one keep the response's creation defaults and skip
                    // the Costtime assignment at the end.
                    return response;
                }
                // Confirm and complete are checked first, so when both flags are set only the
                // confirm branch runs.
                if (data.CompleteMark == 1)
                {
                    if (odd.OrderState == 2)//必须是已发货的才能完成
                    {
                        odd.OrderState = 3;
                        odd.CompleteDate = DateTime.Now;
                        sto.SaveEntity(data.OrderId, odd);
                        return response;
                    }
                    else
                    {
                        response.Code = EnumCode.validation;
                        response.Msg = "当前定单状态不能完成。";
                        return response;
                    }
                }

                if (data.EnabledMark == 1)//取消定单
                {
                    // Cancel is allowed from any state other than 4 while the order is still
                    // enabled, including completed state 3. If not allowed, control falls through
                    // to the delete check instead of returning an error.
                    if (odd.OrderState != 4 && odd.EnabledMark != 0)
                    {
                        odd.OrderState = 4;
                        odd.EnabledDate = DateTime.Now;
                        odd.EnabledMark = 0;
                        sto.SaveEntity(data.OrderId, odd);
                        response.Code = EnumCode.success;
                        response.Msg = "取消成功！";
                        return response;
                    }
                }

                if (data.DeleteMark == 1)//只有已取消的定单才能删除
                {
                    // Delete needs the order to be disabled or in state 4. Example: EnabledMark=1
                    // and DeleteMark=1 on an order already in state 4 skips the cancel, sets
                    // DeleteMark to 1, saves, and ends with "操作成功！".
                    if (odd.EnabledMark == 0 || odd.OrderState == 4)
                    {
                        odd.DeleteMark = 1;
                        odd.DeleteDate = DateTime.Now;
                        odd.EnabledMark = 0;
                        sto.SaveEntity(data.OrderId, odd);
                    }
                    else
                    {
                        response.Code = EnumCode.validation;
                        response.Msg = "只有取消的定单才能删除。";
                        return response;
                    }

                }

                // Also reached when no flag is set, so such a request reports success without
                // saving anything.
                response.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                response.Error(new System.Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            // Only paths that reach this point, including those caught as exceptions, get Costtime
            // set.
            response.Costtime = CommonHelper.TimerEnd(timer);
            return response;
        }
    }
}
