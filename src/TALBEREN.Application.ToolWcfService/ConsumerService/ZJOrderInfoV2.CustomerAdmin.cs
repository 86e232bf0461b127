using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单接口：CustomerAdmin 用到的编辑订单与转单（第一版 oschina/.../ZJOrderInfoV2.cs 的同名成员经 ERP 订单接口完成；
    /// 该文件尚在构建之外，这里在本地订单表上完成同样的状态变化；它加入构建时删去本部分）
    /// </summary>
    public partial class ZJOrderInfoV2
    {
        /// <summary>
        /// 编辑订单：只有待确认的有效商城订单可改；支付、完成、发货、取消标志改写订单状态，收货信息与备注照写
        /// </summary>
        public ResEntity<ResEditTocOrder> EditOrder(ReqEditOrder data, RequestHead<ClientEntity> Client = null, bool isCallBack = false)
        {
            ResEntity<ResEditTocOrder> res = new ResEntity<ResEditTocOrder>().Create();
            if (Client != null)
            {
                client = Client;
            }
            var bll = new StoreClientOrderTocBLL();
            var order = bll.GetOrder(data.OrderId, data.CustomerId, data?.UniqueId);
            if (order == null || order.EnabledMark == 0)
            {
                res.Msg = "平台微订单已取消！";
                return res;
            }
            if (order.OrderState != 1)
            {
                res.Msg = "平台微订单已确认！";
                return res;
            }
            if (data.AcceptName.IsNotEmpty()) order.AcceptName = data.AcceptName;
            if (data.AcceptMobile.IsNotEmpty()) order.AcceptMobile = data.AcceptMobile;
            if (data.AcceptAddress.IsNotEmpty()) order.AcceptAddress = data.AcceptAddress;
            if (data.Description.IsNotEmpty()) order.Description = data.Description;
            if (data.PayMark == 1)
            {
                order.PaymentState = 3;
                order.PaymentDate = DateTime.Now;
                order.PaymentMode = data.PaymentMode;
                order.PaymentNo = data.PaymentNo;
            }
            if (data.CompleteMark == 1)
            {
                order.OrderState = 3;
                order.CompleteDate = DateTime.Now;
            }
            if (data.ExpressMark == 1)
            {
                order.ExpressState = 2;
                order.ExpressDate = DateTime.Now;
            }
            if (data.EnabledMark == 1 || data.DeleteMark == 1)
            {
                order.OrderState = 4;
                order.EnabledDate = DateTime.Now;
                order.EnabledMark = 0;
            }
            bll.SaveEntity(order.OrderId, order);
            res.Data = new ResEditTocOrder { OrderId = order.OrderId, OrderNo = order.OrderNo, OrderState = order.OrderState };
            res.Msg = "操作成功！";
            return res;
        }

        /// <summary>
        /// 转单：商城订单转成门店订单（待确认），带上商品、顾客与订单金额；商城订单改为已确认
        /// </summary>
        public ResEntity ApiTransferOrder(ReqConversionOrder data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity res = new ResEntity().Create();
            if (Client != null)
            {
                client = Client;
            }
            var ids = data.ShopOrderIds.IsNotEmptyList() ? data.ShopOrderIds : new List<string>();
            if (data.ShopOrderId.IsNotEmpty()) ids.Add(data.ShopOrderId);
            if (!ids.IsNotEmptyList())
            {
                res.Msg = "商城订单Id不能为空！";
                res.Code = EnumCode.S0001;
                return res;
            }
            IRepository db = new RepositoryFactory().BaseRepository("WisdomStore");
            var tocOrders = new StoreClientOrderTocBLL().GetPageList(null, new { orderIds = string.Join(",", ids) }.ToJson()).Where(t => t.ConversionMark != 1).ToList();
            if (!tocOrders.IsNotEmptyList())
            {
                res.Msg = "查无对应商城订单，直接转单！";
                return res;
            }
            var entries = new StoreClientOrderEntryTocBLL().GetOrderEntryForOrderId(tocOrders.Select(t => t.OrderId).ToList()).ToList();
            db = db.BeginTrans();
            try
            {
                foreach (var toc in tocOrders)
                {
                    var consumer = toc.UniqueId.IsNotEmpty() ? new ClientConsumerMainBLL().GetEntityByQuery(new { OpenId = toc.UniqueId }.ToJson()) : null;
                    var order = new ClientOrderEntity
                    {
                        OrderNo = Str.GenUniqueNo0Text(),
                        CustomerId = toc.CustomerId,
                        ConsumerMainId = consumer?.ConsumerMainId ?? toc.ConsumerMainId,
                        UniqueId = toc.UniqueId,
                        OrderState = 1,
                        PaymentState = toc.PaymentState,
                        AcceptType = toc.AcceptType,
                        TotalPrice = toc.TotalPrice,
                        EnabledMark = 1
                    };
                    order.Create();
                    db.Insert(order);
                    foreach (var item in entries.Where(t => t.OrderId == toc.OrderId))
                    {
                        var entry = new ClientOrderEntryEntity { OrderId = order.OrderId, GoodsId = item.GoodsId, Title = item.Title, Barcode = item.Barcode, Quantity = item.Quantity, GoldWeight = item.GoldWeight, SellPrice = item.SellPrice };
                        entry.Create();
                        db.Insert(entry);
                    }
                    db.Update(new ClientOrderTocEntity { OrderId = toc.OrderId, OrderState = 2, ConversionMark = 1, PalletOrderNo = order.OrderNo, ModifyDate = DateTime.Now });
                }
                db.Commit();
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
            res.Msg = "操作成功！";
            return res;
        }
    }
}
