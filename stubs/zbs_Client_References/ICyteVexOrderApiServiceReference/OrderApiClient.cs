// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference):
// OrderApiClient, answered from the ERP's own cart and order tables (CyteVex_OrderCart, CyteVex_Order,
// CyteVex_OrderEntry) in the program's SQLite database. A request names its customer (UserId); a consumer's cart and
// orders are those with the consumer's OpenId (UniqueId); an order asked for by its id or number is the store's order,
// whoever asks (the member or a clerk, whose OpenId the request's UniqueId then is).
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 订单接口客户端
    /// </summary>
    public partial class OrderApiClient : IOrderApi
    {
        private static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        private static OrderApiResult<T> Fail<T>(EnumCode code, string msg)
        {
            return new OrderApiResult<T> { Code = code, Msg = msg };
        }

        private static OrderApiResult<T> Ok<T>(T data, int count, string msg = "请求成功")
        {
            return new OrderApiResult<T> { Code = EnumCode.Success, Msg = msg, Data = data, RecordCount = count };
        }

        /// <summary>
        /// 客户（及会员）的有效购物车
        /// </summary>
        private static List<ErpCartEntity> Carts(string userId, string uniqueId, string[] cartIds = null)
        {
            return Db().FindList<ErpCartEntity>(t => t.UserId == userId && t.DeleteMark != 1).Where(t =>
                (string.IsNullOrEmpty(uniqueId) || t.UniqueId == uniqueId)
                && (cartIds == null || cartIds.Length == 0 || cartIds.Contains(t.CartId)))
                .OrderByDescending(t => t.CreateDate).ToList();
        }

        public OrderApiResult<ResWinCartList[]> GetCartList(ReqGetWinCartList data)
        {
            if (data == null || data.UserId.IsEmpty())
            {
                return Fail<ResWinCartList[]>(EnumCode.传参错误, "客户不能为空");
            }
            var list = Carts(data.UserId, data.UniqueId, data.CartIds).Select(t =>
            {
                var item = new ResWinCartList();
                t.Mapper(ref item);
                item.Error = CartError(t);
                return item;
            }).ToArray();
            return Ok(list, list.Length);
        }

        public OrderApiResult<int> GetCartNums(ReqGetWinCartList data)
        {
            if (data == null || data.UserId.IsEmpty())
            {
                return Fail<int>(EnumCode.传参错误, "客户不能为空");
            }
            int nums = Carts(data.UserId, data.UniqueId, data.CartIds).Sum(t => t.Quantity ?? 1);
            return Ok(nums, 1);
        }

        public OrderApiResult<string> EditCart(ReqEditWinCart data)
        {
            if (data == null || data.UserId.IsEmpty() || data.CartList == null || data.CartList.Length == 0)
            {
                return Fail<string>(EnumCode.传参错误, "请选择要修改的购物车商品");
            }
            var db = Db();
            var carts = Carts(data.UserId, data.UniqueId);
            int edited = 0;
            foreach (var item in data.CartList)
            {
                var cart = carts.FirstOrDefault(t => t.CartId == item.CartId);
                if (cart == null)
                {
                    continue;
                }
                if (item.DeleteMark == 1 || (item.Quantity.HasValue && item.Quantity <= 0))
                {
                    cart.DeleteMark = 1;
                }
                else
                {
                    cart.Quantity = item.Quantity ?? cart.Quantity;
                    cart.GoldPrice = item.GoldPrice ?? cart.GoldPrice;
                    cart.SellPrice = item.SellPrice ?? cart.SellPrice;
                    cart.SaleFeePrice = item.SaleFeePrice ?? cart.SaleFeePrice;
                    cart.SaleOtherFeePrice = item.SaleOtherFeePrice ?? cart.SaleOtherFeePrice;
                }
                db.Update(cart);
                edited++;
            }
            if (edited == 0)
            {
                return Fail<string>(EnumCode.Fail, "购物车商品不存在");
            }
            return Ok(Carts(data.UserId, data.UniqueId).Sum(t => t.Quantity ?? 1).ToString(), edited, "修改成功");
        }

        /// <summary>
        /// 客户的订单（按订单ID或订单号）
        /// </summary>
        private static ErpOrderEntity Order(string userId, string orderId, string orderNo = null)
        {
            if (orderId.IsEmpty() && orderNo.IsEmpty())
            {
                return null;
            }
            return Db().FindList<ErpOrderEntity>(t => t.UserId == userId && t.DeleteMark != 1)
                .FirstOrDefault(t => orderId.IsNotEmpty() ? t.OrderId == orderId : t.OrderNo == orderNo);
        }

        private static ResWinGetPlusOrderEntry ToEntry(ErpOrderEntity order)
        {
            var entry = new ResWinGetPlusOrderEntry();
            order.Mapper(ref entry);
            var accept = new WinOutAccept();
            order.Mapper(ref accept);
            entry.Accept = accept;
            entry.OrderEntry = Db().FindList<ErpOrderEntryEntity>(t => t.OrderId == order.OrderId).Select(t =>
            {
                var item = new WinOutOrderEntry();
                t.Mapper(ref item);
                return item;
            }).ToArray();
            return entry;
        }

        public OrderApiResult<ResWinGetPlusOrderEntry> GetOrderEntry(ReqWinGetPlusOrderEntry data)
        {
            if (data == null || data.UserId.IsEmpty())
            {
                return Fail<ResWinGetPlusOrderEntry>(EnumCode.传参错误, "客户不能为空");
            }
            var order = Order(data.UserId, data.OrderId, data.OrderNo);
            // 按订单ID（或订单号）取门店的订单：UniqueId 可为会员或导购（顾问）的微信唯一标识，不据以排除
            if (order == null)
            {
                return Fail<ResWinGetPlusOrderEntry>(EnumCode.Fail, "订单不存在");
            }
            return Ok(ToEntry(order), 1);
        }

        public OrderApiResult<ResEditOrder> EditOrder(ReqWinEditOrder data)
        {
            if (data == null || data.UserId.IsEmpty() || data.OrderId.IsEmpty())
            {
                return Fail<ResEditOrder>(EnumCode.传参错误, "订单不能为空");
            }
            var order = Order(data.UserId, data.OrderId);
            if (order == null)
            {
                return Fail<ResEditOrder>(EnumCode.Fail, "订单不存在");
            }
            if (order.EnabledMark == 0 && data.DeleteMark != 1)
            {
                return Fail<ResEditOrder>(EnumCode.Fail, "订单已取消");
            }
            if (data.PayMark == 1)
            {
                if (order.PayMark == 1)
                {
                    return Fail<ResEditOrder>(EnumCode.Fail, "订单已支付");
                }
                order.PayMark = 1;
                order.PaymentMode = data.PaymentMode;
                order.PaymentNo = data.PaymentNo;
                order.PaymentDate = DateTime.Now;
                order.OrderState = 2;
            }
            if (data.ExpressMark == 1)
            {
                order.OrderState = 3;
            }
            if (data.CompleteMark == 1)
            {
                order.OrderState = 4;
            }
            if (data.EnabledMark == 1)
            {
                if (order.PayMark == 1)
                {
                    return Fail<ResEditOrder>(EnumCode.Fail, "订单已支付，不能取消");
                }
                order.EnabledMark = 0;
                order.OrderState = -1;
            }
            if (data.DeleteMark == 1)
            {
                if (order.EnabledMark != 0)
                {
                    return Fail<ResEditOrder>(EnumCode.Fail, "只能删除已取消的订单");
                }
                order.DeleteMark = 1;
            }
            order.ModifyDate = DateTime.Now;
            Db().Update(order);
            return Ok(new ResEditOrder { OrderId = order.OrderId, OrderState = order.OrderState }, 1, "修改成功");
        }
    }
}
