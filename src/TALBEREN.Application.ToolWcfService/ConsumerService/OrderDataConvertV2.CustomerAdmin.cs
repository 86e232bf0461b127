using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// CustomerAdmin 用到的订单转换（第一版 TerminalServer/.../OrderDataConvertV2.cs 的同名成员；该文件要商品、价格与物流体系
    /// 才能编译，尚在构建之外；它加入构建时删去本部分）
    /// </summary>
    public static partial class OrderDataConvertV2
    {
        /// <summary>
        /// 订单状态键与名称
        /// </summary>
        private static void OrderStateText(int? orderState, int? paymentState, int? expressState, out string key, out string name)
        {
            key = null;
            name = null;
            switch (orderState)
            {
                case 1:
                    key = "WaitConfirm"; name = " 待确认";
                    break;
                case 2:
                    if (paymentState == 1) { key = "WaitPayment"; name = " 待付款"; }
                    else if (expressState == 2) { key = "Waitcomplete"; name = " 待收货"; }
                    else if (paymentState == 3) { key = "WaitShipment"; name = " 待发货"; }
                    break;
                case 3:
                    key = "IsComplete"; name = "已完成";
                    break;
                case 4:
                    key = "IsCancel"; name = "已取消";
                    break;
            }
        }

        /// <summary>
        /// 机构端订单列表
        /// </summary>
        public static List<ResOrderListModel> GetResOrderList(IEnumerable<ClientOrderEntity> orderList, IEnumerable<ResOrderEntryModel> orderEntryEntities, List<CertificateCategoryEntity> certificateCategories, ClientCustomerMainEntity customer, List<ResClerkConsumerModel> clerkConsumerModels = null, SearchExpendModel expendModel = null)
        {
            return orderList.Select(order =>
            {
                var res = new ResOrderListModel();
                CommonMethod.Mapper(order, ref res);
                res.CustomerEnCode = customer?.EnCode;
                OrderStateText(order.OrderState, order.PaymentState, null, out string key, out string name);
                res.OrderStateKey = key;
                res.OrderStateName = name;
                res.CertificateName = certificateCategories?.FirstOrDefault(t => t.CertificateCategoryId == order.CertificateId)?.CategoryName;
                var clerkConsumer = clerkConsumerModels?.FirstOrDefault(t => t.ConsumerMainId == order.ConsumerMainId);
                res.ConsumerName = clerkConsumer == null ? null : (clerkConsumer.RealName.IsNotEmpty() ? clerkConsumer.RealName : clerkConsumer.NickName);
                res.ClerkNickname = clerkConsumer?.ClerkNickname ?? clerkConsumer?.Contact;
                res.Four9ToThree9Mark = expendModel?.Four9ToThree9Mark ?? false;
                res.OrderEntrys = orderEntryEntities.Where(t => t.OrderId == order.OrderId).ToList();
                return res;
            }).ToList();
        }

        /// <summary>
        /// 专属客服端商城订单列表
        /// </summary>
        public static List<ResPlusOrderListModel> ResToCustomPlusOrderList(IEnumerable<ClientOrderTocEntity> orderList, IEnumerable<ClientOrderEntryTocEntity> orderEntryTocEntities, List<CustomerPlusEntity> PlusEntities, List<CertificateCategoryEntity> Certificates, List<ResClerkConsumerModel> clerkConsumerModels, object ClientAddPriceList = null, RequestHead<ClientEntity> Client = null)
        {
            return orderList.Select(order =>
            {
                var res = new ResPlusOrderListModel();
                CommonMethod.Mapper(order, ref res);
                OrderStateText(order.OrderState, order.PaymentState, order.ExpressState, out string key, out string name);
                res.OrderStateKey = key;
                res.OrderStateName = name;
                var plus = PlusEntities?.FirstOrDefault(t => t.CustomerId == order.CustomerId);
                res.CustomerEnCode = plus?.EnCode;
                res.CertificateName = Certificates?.FirstOrDefault(t => t.CertificateCategoryId == plus?.PlusCertificateId)?.CategoryName;
                var clerkConsumer = clerkConsumerModels?.FirstOrDefault(t => t.OpenId == order.UniqueId);
                res.ConsumerName = clerkConsumer == null ? order.NickName : (clerkConsumer.RealName.IsNotEmpty() ? clerkConsumer.RealName : clerkConsumer.NickName);
                res.ClerkNickname = clerkConsumer?.ClerkNickname ?? order.ClerkNickName;
                res.OrderEntrys = ToEntryModels(orderEntryTocEntities.Where(t => t.OrderId == order.OrderId));
                return res;
            }).ToList();
        }

        /// <summary>
        /// 专属客服端商城订单明细
        /// </summary>
        public static ResPlusOrderEntry ResToPlusOrderEntry(ClientOrderTocEntity order, IEnumerable<ClientOrderEntryTocEntity> orderEntryList, CertificateCategoryEntity Certificate, List<ResGetGoldPrice> winGoldPriceList,
            List<ResClerkConsumerModel> resClerkConsumerModels, ref ResPlusOrderEntry resOrderEntry)
        {
            CommonMethod.Mapper(order, ref resOrderEntry);
            OrderStateText(order.OrderState, order.PaymentState, order.ExpressState, out string key, out string name);
            resOrderEntry.OrderStateKey = key;
            resOrderEntry.OrderStateName = name;
            resOrderEntry.CertificateName = Certificate?.CategoryName;
            resOrderEntry.GoldPrice = (decimal?)winGoldPriceList?.FirstOrDefault(t => t.GoldName == "AU")?.Price;
            var clerkConsumer = resClerkConsumerModels?.FirstOrDefault(t => t.OpenId == order.UniqueId || t.ConsumerMainId == order.ConsumerMainId);
            resOrderEntry.ConsumerName = clerkConsumer == null ? order.NickName : (clerkConsumer.RealName.IsNotEmpty() ? clerkConsumer.RealName : clerkConsumer.NickName);
            resOrderEntry.ClerkNickname = clerkConsumer?.ClerkNickname ?? order.ClerkNickName;
            resOrderEntry.OrderEntrys = ToEntryModels(orderEntryList);
            return resOrderEntry;
        }

        private static List<ResOrderEntryModel> ToEntryModels(IEnumerable<ClientOrderEntryTocEntity> entries)
        {
            return entries.Select(t => new ResOrderEntryModel
            {
                OrderEntryId = t.OrderEntryId,
                OrderId = t.OrderId,
                GoodsId = t.GoodsId,
                Title = t.Title,
                Barcode = t.Barcode,
                Quantity = t.Quantity,
                GoldWeight = t.GoldWeight,
                SellPrice = t.SellPrice
            }).ToList();
        }
    }
}
