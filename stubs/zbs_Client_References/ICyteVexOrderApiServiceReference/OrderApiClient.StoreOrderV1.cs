// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference):
// OrderApiClient's order list, order placing, cart adding and order-detail editing over the ERP's own tables
// (CyteVex_OrderCart, CyteVex_Order, CyteVex_OrderEntry). The client serves the evrador reference's IOrderApi as well.
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class OrderApiClient : evrador_Client_References.ICyteVexOrderApiServiceReference.IOrderApi
    {
        /// <summary>
        /// In this stub, the order list is filtered, paged and built from the program's own
        /// database, while a generated WCF service-reference client sends the request to the remote
        /// service and returns whatever that service answers.
        /// </summary>
        public OrderApiResult<ResWinGetPlusOrderList[]> GetOrderList(ReqWinGetPlusOrderList data)
        {
            if (data == null || data.UserId.IsEmpty())
            {
                return Fail<ResWinGetPlusOrderList[]>(EnumCode.传参错误, "客户不能为空");
            }
            var search = data.OrderSearch ?? new WinOrderSearch();
            var orders = Db().FindList<ErpOrderEntity>(t => t.UserId == data.UserId && t.DeleteMark != 1).Where(t =>
                (data.UniqueId.IsEmpty() || t.UniqueId == data.UniqueId)
                && (search.CustomerEmployeeId.IsEmpty() || t.CustomerEmployeeId == search.CustomerEmployeeId)
                && (search.OrderState == null || search.OrderState == 0 || t.OrderState == search.OrderState)
                && (search.StartDate == null || t.CreateDate >= search.StartDate)
                && (search.EndDate == null || t.CreateDate <= search.EndDate)
                && (search.SearchString.IsEmpty() || (t.OrderNo ?? "").Contains(search.SearchString)
                    || (t.AcceptName ?? "").Contains(search.SearchString) || (t.AcceptMobile ?? "").Contains(search.SearchString)))
                .OrderByDescending(t => t.CreateDate).ToList();
            int total = orders.Count;
            if (data.Pagination != null && data.Pagination.Rows > 0)
            {
                int page = Math.Max(data.Pagination.Page, 1);
                orders = orders.Skip((page - 1) * data.Pagination.Rows).Take(data.Pagination.Rows).ToList();
                data.Pagination.Records = total;
            }
            var list = orders.Select(t =>
            {
                var item = new ResWinGetPlusOrderList();
                t.Mapper(ref item);
                var accept = new WinOutAccept();
                t.Mapper(ref accept);
                item.Accept = accept;
                item.OrderEntry = Db().FindList<ErpOrderEntryEntity>(e => e.OrderId == t.OrderId).Select(e =>
                {
                    var entry = new WinOutOrderListEntry();
                    e.Mapper(ref entry);
                    return entry;
                }).ToArray();
                return item;
            }).ToArray();
            return Ok(list, total);
        }

        public OrderApiResult<ResAddWinOrder> AddOrder(ReqAddWinOrder data)
        {
            if (data == null || data.UserId.IsEmpty())
            {
                return Fail<ResAddWinOrder>(EnumCode.传参错误, "客户不能为空");
            }
            var cartIds = (data.CartIds ?? new string[0]).Concat((data.CartList ?? new WinCartNew[0]).Select(t => t.CartId)).Distinct().ToArray();
            var carts = cartIds.Length == 0 ? new List<ErpCartEntity>() : Carts(data.UserId, data.UniqueId, cartIds);
            if (carts.Count == 0)
            {
                return Fail<ResAddWinOrder>(EnumCode.Fail, "请选择要下单的购物车商品");
            }
            var db = Db();
            var now = DateTime.Now;
            var order = new ErpOrderEntity
            {
                OrderId = Guid.NewGuid().ToString(),
                OrderNo = "ZJ" + now.ToString("yyyyMMddHHmmssfff"),
                UserId = data.UserId,
                UniqueId = data.UniqueId,
                CustomerEmployeeId = data.CustomerEmployeeId,
                OrderState = 1,
                PayMark = 0,
                EnabledMark = 1,
                DeleteMark = 0,
                TotalQuantity = carts.Sum(t => t.Quantity ?? 1),
                TotalSellPrice = Math.Round(carts.Sum(t => (t.SellPrice ?? 0) * (t.Quantity ?? 1)), 2),
                TotalCouponPrice = data.TotalCouponPrice,
                Description = data.Description,
                OrderFrom = data.OrderFrom,
                GoldTag = data.GoldTag,
                AcceptName = data.Accept?.AcceptName,
                AcceptMobile = data.Accept?.AcceptMobile,
                AcceptProvince = data.Accept?.AcceptProvince,
                AcceptCity = data.Accept?.AcceptCity,
                AcceptCounty = data.Accept?.AcceptCounty,
                AcceptStreet = data.Accept?.AcceptStreet,
                AcceptAddress = data.Accept?.AcceptAddress,
                CreateDate = now,
                ModifyDate = now
            };
            db.Insert(order);
            foreach (var cart in carts)
            {
                var entry = new ErpOrderEntryEntity();
                cart.Mapper(ref entry);
                entry.OrderEntryId = Guid.NewGuid().ToString();
                entry.OrderId = order.OrderId;
                entry.GoldWeight = cart.GoldWeight.HasValue ? (double?)cart.GoldWeight.Value : null;
                // 定单明细带上 ERP 产品的计价方式、成色与品类项
                var product = db.FindEntity<ICyteVexDataApiServiceReference.ErpProductEntity>(cart.GoodsId);
                entry.PriceMechanismId = product?.PriceMechanismId;
                entry.GoldTypeId = product?.GoldTypeId;
                entry.CategoryItemId = product?.CategoryItemId;
                db.Insert(entry);
                cart.DeleteMark = 1;
                db.Update(cart);
            }
            return Ok(new ResAddWinOrder { Success = new WinSuccess { OrderId = order.OrderId, OrderNo = order.OrderNo } }, 1, "下单成功");
        }

        public OrderApiResult<string[]> AddCart(ReqAddWinCart data)
        {
            if (data == null || data.UserId.IsEmpty() || data.GoodsList == null || data.GoodsList.Length == 0)
            {
                return Fail<string[]>(EnumCode.传参错误, "请选择要加入购物车的产品");
            }
            var db = Db();
            var carts = Carts(data.UserId, data.UniqueId);
            var ids = new List<string>();
            foreach (var goods in data.GoodsList)
            {
                var cart = carts.FirstOrDefault(t => goods.Barcode.IsNotEmpty() && t.Barcode == goods.Barcode && t.UniqueId == data.UniqueId);
                if (cart != null)
                {
                    cart.Quantity = (cart.Quantity ?? 1) + (goods.Quantity ?? 1);
                    db.Update(cart);
                }
                else
                {
                    cart = new ErpCartEntity();
                    goods.Mapper(ref cart);
                    cart.CartId = Guid.NewGuid().ToString();
                    cart.UserId = data.UserId;
                    cart.UniqueId = data.UniqueId;
                    cart.CustomerEmployeeId = data.CustomerEmployeeId;
                    cart.GoodsId = goods.ProductId;
                    cart.GoldWeight = goods.GoldWeight.HasValue ? (decimal?)goods.GoldWeight.Value : null;
                    cart.Quantity = goods.Quantity ?? 1;
                    cart.DeleteMark = 0;
                    cart.CreateDate = DateTime.Now;
                    db.Insert(cart);
                    carts.Add(cart);
                }
                ids.Add(cart.CartId);
            }
            return Ok(ids.ToArray(), ids.Count, "加入购物车成功");
        }

        public OrderApiResult<ResEditOrder> EditOrderDetail(ReqWinEditOrder data)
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
            order.UniqueId = data.UniqueId.IsNotEmpty() ? data.UniqueId : order.UniqueId;
            order.CustomerEmployeeId = data.CustomerEmployeeId.IsNotEmpty() ? data.CustomerEmployeeId : order.CustomerEmployeeId;
            order.ModifyDate = DateTime.Now;
            Db().Update(order);
            return Ok(new ResEditOrder { OrderId = order.OrderId, OrderState = order.OrderState }, 1, "修改成功");
        }
    }
}
