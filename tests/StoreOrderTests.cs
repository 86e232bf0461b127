/*
 * Covers the StoreOrder service's remaining operations, such as cart counts and edits, ERP and
 * mall order lists and state changes, clerk views, pay categories, WeChat Pay calls, order
 * transfer and express lookups. Each test logs in under its own name, seeds rows directly with
 * program.Row and posts operations with that login's token. It then checks the answers and reads
 * back state with program.Count or Scalar. Small helpers write the recurring rows: ERP carts, ERP
 * orders and entries, mall orders and the store's pay merchant. Operations that answer no body go
 * through PostVoid. Several tests rely on LogIn giving customer id "C-" + name, device employee id
 * "MID-" + name and user id "S-" + name.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The StoreOrder service's operations, through the running program.
    /// </summary>
    public class StoreOrderTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// xUnit shares one RunningProgram across this class's tests, so each test keeps to its own
        /// login name and row ids.
        /// </summary>
        private readonly RunningProgram program;

        public StoreOrderTests(RunningProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Posts to the StoreOrder service with the login's token, so the operation works for that
        /// login's store.
        /// </summary>
        private JObject Post(string operation, object data, JObject login)
        {
            return program.Post("StoreOrder", operation, data, token: (string)login["Token"]);
        }

        /// <summary>
        /// Calls an operation that answers no body (void, Task).
        /// </summary>
        private void PostVoid(string operation, object data, JObject login)
        {
            // An operation with a void or Task result answers no JSON body. Post's parse of that
            // answer throws JsonReaderException, so it is caught and ignored, while any other
            // failure still propagates.
            try
            {
                Post(operation, data, login);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
            }
        }

        /// <summary>
        /// An ERP cart row of the store (CyteVex_OrderCart).
        /// </summary>
        private void Cart(string cartId, string customerId, string barcode, int quantity, double sellPrice, string uniqueId = null)
        {
            // The ERP cart row's GoodsId and GoodsNo are built from the barcode, so each barcode
            // acts as its own goods. UserId is the store's customer id, which the cart operations
            // filter on.
            program.Row("CyteVex_OrderCart", new { CartId = cartId, UserId = customerId, UniqueId = uniqueId, GoodsId = "P-" + barcode, GoodsNo = "G-" + barcode, Barcode = barcode, Title = "足金手镯" + barcode, Quantity = quantity, SellPrice = sellPrice, GoldPrice = 500.0, DeleteMark = 0, CreateDate = DateTime.Now });
        }

        /// <summary>
        /// An ERP order row of the store (CyteVex_Order), unpaid.
        /// </summary>
        private void ErpOrder(string orderId, string customerId, string employeeId, double total, string uniqueId = null)
        {
            // Writes an ERP order in state 1, unpaid and enabled. employeeId goes into
            // CustomerEmployeeId, which the device and clerk lists filter on.
            program.Row("CyteVex_Order", new { OrderId = orderId, OrderNo = "NO-" + orderId, UserId = customerId, UniqueId = uniqueId, CustomerEmployeeId = employeeId, OrderState = 1, PayMark = 0, EnabledMark = 1, DeleteMark = 0, TotalQuantity = 1, TotalSellPrice = total, AcceptName = "张三", AcceptMobile = "13700000000", CreateDate = DateTime.Now });
        }

        [Fact]
        public void CartNumsSumTheQuantitiesOfTheStoresCart()
        {
            JObject login = program.LogIn("so-nums");
            // The store's quantities are 2 + 3 = 5. The 7 on C-other belongs to another store and
            // must not be counted.
            Cart("c-n1", "C-so-nums", "B1", 2, 1000);
            Cart("c-n2", "C-so-nums", "B2", 3, 2000);
            Cart("c-n3", "C-other", "B3", 7, 2000);
            var res = Post("GetCartNums", new { }, login);
            Assert.Equal(5, (int)res["Data"]);
        }

        [Fact]
        public void CartBarcodesAreTheStoresCartBarcodes()
        {
            JObject login = program.LogIn("so-bar");
            Cart("c-b1", "C-so-bar", "BB1", 1, 1000);
            Cart("c-b2", "C-so-bar", "BB2", 1, 1000);
            var res = Post("GetCartBarcodeList", new { }, login);
            // Barcodes are sorted before comparing, because the operation's order is not relied
            // on.
            Assert.Equal(new[] { "BB1", "BB2" }, res["Data"].Select(t => (string)t).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void EditCartChangesTheQuantityAndAnEmptyEditIsRefused()
        {
            JObject login = program.LogIn("so-edit");
            Cart("c-e1", "C-so-edit", "E1", 1, 1000);
            Cart("c-e2", "C-so-edit", "E2", 1, 1000);
            // Raises c-e1 from 1 to 4. Data "5" is the new total, 4 plus the 1 still on c-e2.
            var res = Post("EditCart", new { CartList = new[] { new { CartId = "c-e1", Quantity = 4 } } }, login);
            Assert.Equal(0, (int)res["Code"]);
            Assert.Equal("5", (string)res["Data"]);
            // Count reads the single Quantity value back as an integer.
            Assert.Equal(4, program.Count("SELECT Quantity FROM CyteVex_OrderCart WHERE CartId = 'c-e1'"));
            // An edit without CartList is refused with a non-zero code.
            Assert.NotEqual(0, (int)Post("EditCart", new { }, login)["Code"]);
        }

        [Fact]
        public void EditOrderPaysTheErpOrderAndTheMallOrder()
        {
            JObject login = program.LogIn("so-pay");
            ErpOrder("o-pay", "C-so-pay", "MID-so-pay", 3000);
            // Writes a mall order with the same OrderId as the ERP order, so one EditOrder call
            // can pay both.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "o-pay", OrderNo = "NO-o-pay", CustomerId = "C-so-pay", OrderState = 1, PaymentState = 1, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            var res = Post("EditOrder", new { OrderId = "o-pay", PayMark = 1, PaymentNo = "WX1" }, login);
            Assert.Equal(0, (int)res["Code"]);
            Assert.Equal(1, program.Count("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'o-pay'"));
            // The ERP order gets PayMark 1 and the mall order PaymentState 3.
            Assert.Equal(3, program.Count("SELECT PaymentState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'o-pay'"));
            // Paying an already paid order is refused.
            Assert.Equal("订单已支付", (string)Post("EditOrder", new { OrderId = "o-pay", PayMark = 1 }, login)["Msg"]);
        }

        [Fact]
        public void OrderListTocListsTheDevicesErpOrders()
        {
            JObject login = program.LogIn("so-list");
            ErpOrder("o-l1", "C-so-list", "MID-so-list", 1000);
            ErpOrder("o-l2", "C-so-list", "MID-so-list", 2000);
            ErpOrder("o-l3", "C-so-list", "MID-other", 4000);
            // GetOrderListToc lists the ERP orders whose CustomerEmployeeId is this login's "MID-"
            // id. o-l3 under MID-other is left out.
            var res = Post("GetOrderListToc", new { OrderSearch = new { } }, login);
            Assert.Equal(new[] { "o-l1", "o-l2" }, res["Data"].Select(t => (string)t["OrderId"]).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void OrderConditionNumsCountTheStoresMallOrdersInTheState()
        {
            JObject login = program.LogIn("so-cnt");
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "t-c1", CustomerId = "C-so-cnt", OrderState = 1, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "t-c2", CustomerId = "C-so-cnt", OrderState = 1, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "t-c3", CustomerId = "C-so-cnt", OrderState = 3, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            // Counts the store's enabled mall orders in state 1, which is 2 of the 3 rows.
            // Data.GoodsNums carries the count.
            var res = Post("OrderListConditionNums", new { OrderSearch = new { OrderState = 1 } }, login);
            Assert.Equal(2, (int)res["Data"]["GoodsNums"]);
        }

        [Fact]
        public void PayLogsOfTheStoreAreListedByOrder()
        {
            JObject login = program.LogIn("so-log");
            program.Row("TJ_WisdomStore_ConsumerPayLog", new { PayLogId = "pl1", PayLogNo = "PL1", OrderId = "o1", OrderNo = "NO-1", CustomerId = "C-so-log", Amount = 100.5, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ConsumerPayLog", new { PayLogId = "pl2", PayLogNo = "PL2", OrderId = "o2", OrderNo = "NO-2", CustomerId = "C-other", Amount = 9.0, CreateDate = DateTime.Now });
            var res = Post("GetResPayLogList", new { OrderSearch = new { } }, login);
            // Only the store's own pay log is listed. C-other's log is excluded.
            Assert.Equal("PL1", (string)res["Data"].Single()["PayLogNo"]);
        }

        [Fact]
        public void OrderStateTempIsKeptForAnOrderAndRefusedWithoutOne()
        {
            JObject login = program.LogIn("so-temp");
            // Any OrderId is accepted, even one with no row.
            Assert.Equal(0, (int)Post("UpOrderStateTemp", new { OrderId = "o-temp" }, login)["Code"]);
            // A request without OrderId is refused.
            Assert.Equal("参数缺失，更新失败！", (string)Post("UpOrderStateTemp", new { }, login)["Msg"]);
        }

        [Fact]
        public void ApiEditOrderStatusConfirmsCompletesAndRefusesToDeleteALiveOrder()
        {
            JObject login = program.LogIn("so-api");
            // The store order starts in state 1. ConfirmMark moves it to 2 and CompleteMark to 3.
            program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = "co-1", CustomerId = "C-so-api", OrderState = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            Assert.Equal(0, (int)Post("ApiEditOrderStatus", new { OrderId = "co-1", ConfirmMark = 1 }, login)["Code"]);
            Assert.Equal(2, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrder WHERE OrderId = 'co-1'"));
            // Confirm only applies to a state-1 order. A second confirm on the now state-2 order
            // is refused.
            Assert.Equal("当前定单状态不能确认。", (string)Post("ApiEditOrderStatus", new { OrderId = "co-1", ConfirmMark = 1 }, login)["Msg"]);
            Assert.Equal(0, (int)Post("ApiEditOrderStatus", new { OrderId = "co-1", CompleteMark = 1 }, login)["Code"]);
            Assert.Equal(3, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrder WHERE OrderId = 'co-1'"));
            // DeleteMark is refused unless the order was cancelled first.
            Assert.Equal("只有取消的定单才能删除。", (string)Post("ApiEditOrderStatus", new { OrderId = "co-1", DeleteMark = 1 }, login)["Msg"]);
            Assert.Equal("订单不存在！", (string)Post("ApiEditOrderStatus", new { OrderId = "co-none", ConfirmMark = 1 }, login)["Msg"]);
        }

        [Fact]
        public void ApiEditOrderStatusCancelsALiveOrder()
        {
            JObject login = program.LogIn("so-cancel");
            program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = "co-c", CustomerId = "C-so-cancel", OrderState = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            // In this request EnabledMark 1 asks for a cancel. The order ends in state 4 with
            // EnabledMark 0.
            Assert.Equal("取消成功！", (string)Post("ApiEditOrderStatus", new { OrderId = "co-c", EnabledMark = 1 }, login)["Msg"]);
            Assert.Equal(4, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrder WHERE OrderId = 'co-c'"));
            Assert.Equal(0, program.Count("SELECT EnabledMark FROM TJ_WisdomStore_ClientOrder WHERE OrderId = 'co-c'"));
        }

        [Fact]
        public void ShopPayCategoriesAreTheStoresEnabledOnes()
        {
            JObject login = program.LogIn("so-paycat");
            program.Row("TJ_WisdomStore_CustomerShopPayCategory", new { CustomerShopPayCategoryId = "pc1", CustomerId = "C-so-paycat", PayCategoryName = "微信", PayCategory = 1, SortCode = 1, EnabledMark = 1, DeleteMark = 0 });
            program.Row("TJ_WisdomStore_CustomerShopPayCategory", new { CustomerShopPayCategoryId = "pc2", CustomerId = "C-so-paycat", PayCategoryName = "停用", PayCategory = 2, SortCode = 2, EnabledMark = 0, DeleteMark = 0 });
            var list = Post("CustomerShopPayCategoryList", new { }, login);
            // The disabled category pc2 is left out, so the list holds only pc1.
            Assert.Equal("pc1", (string)list["Data"].Single()["CustomerShopPayCategoryId"]);
            var one = Post("CustomerShopPayCategory", new { CustomerShopPayCategoryId = "pc1" }, login);
            Assert.Equal("微信", (string)one["Data"]["PayCategoryName"]);
        }

        [Fact]
        public void OrderConditionModelOffersTheStoresClerks()
        {
            JObject login = program.LogIn("so-cond");
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = "k1", CustomerId = "C-so-cond", NickName = "小王", WechatId = "wx-k1", EnabledMark = 1, DeleteMark = 0 });
            // The operation takes no request data, so null is posted.
            var res = Post("GetStoreOrderConditionModel", null, login);
            var groups = res["Data"]["WinProductListConditionItems"];
            // Three condition groups come back in this order, and the third lists the store's
            // clerks. "SelectdItems" is the key as the service spells it.
            Assert.Equal(new[] { "CreateDateMark", "OrderLinkMark", "CustomerClerkId" }, groups.Select(t => (string)t["SearchKey"]).ToArray());
            Assert.Equal("k1", (string)groups[2]["SelectdItems"].Single()["Id"]);
        }

        /// <summary>
        /// An ERP order entry (CyteVex_OrderEntry) of a gold item whose price mechanism maps to the store's add-price "PA-SO".
        /// </summary>
        private void ErpEntry(string entryId, string orderId, string barcode, int quantity, double sellPrice, string customerId)
        {
            // Writes the price relation from PM-GOLD and GT-SO to PA-SO, then this store's
            // add-price for PA-SO, then the entry. The entry carries that mechanism and gold type,
            // so its price lookup finds the store's add-price.
            program.Row("TJ_WisdomStore_ProductPriceRelation", new { ProductPriceRelationId = "ppr-so", PriceAddId = "PA-SO", PriceMechanismId = "PM-GOLD", GoldTypeId = "GT-SO", EnabledMark = 1 });
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "cap-" + customerId, CustomerId = customerId, PriceAddId = "PA-SO", AddPriceCategory = 2, WorkFeeCategory = 2, AddPriceModel = 2, CategoryId = 3, PriceAddName = "足金加价", SortCode = 1, CustomMark = 1 });
            program.Row("CyteVex_OrderEntry", new { OrderEntryId = entryId, OrderId = orderId, GoodsId = "P-" + barcode, GoodsNo = "G-" + barcode, Barcode = barcode, Title = "足金吊坠" + barcode, Parameters = "足金", Quantity = quantity, SellPrice = sellPrice, GoldWeight = 2.5, PriceMechanismId = "PM-GOLD", CategoryItemId = "ci-pendant", GoldTypeId = "GT-SO" });
        }

        [Fact]
        public void OrderEntriesAreReadFromTheErpOrder()
        {
            JObject login = program.LogIn("so-entry");
            // The ERP order carries UniqueId "wx-en", the consumer id the consumer-side operations
            // below send.
            ErpOrder("o-en", "C-so-entry", "MID-so-entry", 3500, "wx-en");
            ErpEntry("e-1", "o-en", "EN1", 1, 1500, "C-so-entry");
            ErpEntry("e-2", "o-en", "EN2", 2, 1000, "C-so-entry");
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = "k-en", CustomerId = "C-so-entry", NickName = "小李", WechatId = "wx-k-en", EnabledMark = 1, DeleteMark = 0 });
            // Each of the three entry operations must answer the same order number and the same
            // two barcodes.
            foreach (var operation in new[] { "GetOrderEntryToc", "GetOrderEntry", "GetClerkOrderEntry" })
            {
                // GetClerkOrderEntry takes the clerk's WechatId as UniqueId and the other two take
                // the order's consumer id. A clerk call with a consumer's id is refused (see
                // ClerkOrderEntryAndStatisticsRefuseAMemberWhoIsNoClerk).
                var res = Post(operation, new { OrderId = "o-en", UniqueId = operation == "GetClerkOrderEntry" ? "wx-k-en" : "wx-en" }, login);
                Assert.True(0 == (int)res["Code"], operation + ": " + res["Msg"]);
                Assert.Equal("NO-o-en", (string)res["Data"]["OrderNo"]);
                Assert.Equal(new[] { "EN1", "EN2" }, res["Data"]["OrderEntry"].Select(t => (string)t["Barcode"]).OrderBy(t => t).ToArray());
            }
            // An unknown order answers a non-zero code.
            Assert.NotEqual(0, (int)Post("GetOrderEntryToc", new { OrderId = "o-none" }, login)["Code"]);
        }

        [Fact]
        public void ConsumerOrderListsAreTheConsumersErpOrders()
        {
            JObject login = program.LogIn("so-cons");
            ErpOrder("o-c1", "C-so-cons", "MID-so-cons", 1000, "wx-c");
            ErpOrder("o-c2", "C-so-cons", "MID-so-cons", 2000, "wx-other");
            ErpEntry("e-c1", "o-c1", "C1", 1, 1000, "C-so-cons");
            // GetOrderList filters by the consumer's UniqueId, so o-c2 under "wx-other" is left
            // out.
            var list = Post("GetOrderList", new { UniqueId = "wx-c", OrderSearch = new { } }, login);
            Assert.Equal("o-c1", (string)list["Data"].Single()["OrderId"]);
            // 耗材顾客的订单列表只答出条数（未填列表）
            var consumer = Post("GetConsumerOrderListToc", new { UniqueId = "wx-c", OrderSearch = new { } }, login);
            // RecordCount counts the one order of "wx-c".
            Assert.Equal(1, (int)consumer["RecordCount"]);
            Assert.Empty(consumer["Data"]);
        }

        /// <summary>
        /// A mall order of the store (TJ_WisdomStore_ClientOrderToc).
        /// </summary>
        private void MallOrder(string orderId, string customerId, int orderState, decimal total, string uniqueId = "wx-mall")
        {
            // Writes a mall order with PaymentState 1 and ExpressState 1, enabled and not deleted.
            // uniqueId defaults to "wx-mall", and callers pass null when the order is keyed only
            // by OrderId.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = orderId, OrderNo = "NO-" + orderId, CustomerId = customerId, UniqueId = uniqueId, OrderState = orderState, PaymentState = 1, ExpressState = 1, EnabledMark = 1, DeleteMark = 0, OrderCategory = 1, TotalPrice = total, TotalSellPrice = total, AcceptName = "王五", CreateDate = DateTime.Now });
        }

        [Fact]
        public void StoreOrderListAndEntryAreTheStoresMallOrders()
        {
            JObject login = program.LogIn("so-mall");
            MallOrder("m-1", "C-so-mall", 1, 1000);
            MallOrder("m-2", "C-so-mall", 3, 2000);
            MallOrder("m-3", "C-other", 1, 4000);
            // The store's own orders are m-1 and m-2 in any state. m-3 of C-other is left out.
            var list = Post("GetStoreOrderList", new { OrderSearch = new { }, Pagination = new { Page = 1, Rows = 10 } }, login);
            Assert.True(0 == (int)list["Code"], (string)list["Msg"]);
            Assert.Equal(new[] { "m-1", "m-2" }, list["Data"].Select(t => (string)t["OrderId"]).OrderBy(t => t).ToArray());
            // Without OrderSearch the list is refused, even with a Pagination.
            Assert.Equal("查询参数不能为null！", (string)Post("GetStoreOrderList", new { Pagination = new { Page = 1, Rows = 10 } }, login)["Msg"]);

            var entry = Post("GetStoreOrderEntry", new { OrderId = "m-2" }, login);
            Assert.True(0 == (int)entry["Code"], (string)entry["Msg"]);
            Assert.Equal("NO-m-2", (string)entry["Data"]["OrderNo"]);
            // An order id of another store answers "not found" rather than that store's order.
            Assert.Equal("没有找到您的定单！", (string)Post("GetStoreOrderEntry", new { OrderId = "m-3" }, login)["Msg"]);
        }

        [Fact]
        public void ClerkStatisticsCountTheClerksMallOrders()
        {
            JObject login = program.LogIn("so-stat");
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = "k-st", CustomerId = "C-so-stat", NickName = "小张", WechatId = "wx-k-st", EnabledMark = 1, DeleteMark = 0 });
            // Two orders belong to clerk k-st: s-1 is paid (PaymentState 3, 1000) and s-2 is
            // unpaid (500). s-3 belongs to k-other.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "s-1", CustomerId = "C-so-stat", CustomerEmployeeId = "k-st", PaymentState = 3, TotalPrice = 1000.0, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "s-2", CustomerId = "C-so-stat", CustomerEmployeeId = "k-st", PaymentState = 1, TotalPrice = 500.0, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "s-3", CustomerId = "C-so-stat", CustomerEmployeeId = "k-other", PaymentState = 3, TotalPrice = 900.0, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            var res = Post("GetStatisticClerkOrderModel", new { CustomerClerkId = "k-st" }, login);
            // OrderCount 2 and TotalPrice 1000 + 500 = 1500 cover both orders of k-st. PaidCount 1
            // and PaidPrice 1000 cover only the paid one.
            Assert.Equal(2, (int)res["Data"]["OrderCount"]);
            Assert.Equal(1500m, (decimal)res["Data"]["TotalPrice"]);
            Assert.Equal(1, (int)res["Data"]["PaidCount"]);
            Assert.Equal(1000m, (decimal)res["Data"]["PaidPrice"]);
        }

        [Fact]
        public void ClerkOrderEntryAndStatisticsRefuseAMemberWhoIsNoClerk()
        {
            JObject login = program.LogIn("so-nok");
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = "k-nok", CustomerId = "C-so-nok", NickName = "小孙", WechatId = "wx-k-nok", EnabledMark = 1, DeleteMark = 0 });
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "o-nok", CustomerId = "C-so-nok", CustomerEmployeeId = "k-nok", UniqueId = "wx-nok", PaymentState = 3, TotalPrice = 800.0, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            // "wx-nok" is the order's consumer id, not a clerk's WechatId, so both clerk
            // operations refuse it.
            Assert.Equal("用户非顾问，无法获取订单列表!", (string)Post("GetClerkOrderEntry", new { OrderId = "o-nok", UniqueId = "wx-nok" }, login)["Msg"]);
            Assert.Equal("用户非顾问，无法获取订单列表!", (string)Post("GetStatisticClerkOrderModel", new { UniqueId = "wx-nok" }, login)["Msg"]);
            // The clerk's own WechatId resolves to k-nok, whose one order is counted.
            Assert.Equal(1, (int)Post("GetStatisticClerkOrderModel", new { UniqueId = "wx-k-nok" }, login)["Data"]["OrderCount"]);
        }

        [Fact]
        public void ClerkOrderListIsTheClerksErpOrdersAndNeedsAClerk()
        {
            JObject login = program.LogIn("so-clist");
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = "k-cl", CustomerId = "C-so-clist", NickName = "小赵", WechatId = "wx-k-cl", EnabledMark = 1, DeleteMark = 0 });
            ErpOrder("o-k1", "C-so-clist", "k-cl", 1000);
            ErpOrder("o-k2", "C-so-clist", "k-else", 2000);
            // The clerk is found by WechatId, and only ERP orders with CustomerEmployeeId k-cl are
            // listed.
            var res = Post("GetClerkOrderList", new { UniqueId = "wx-k-cl" }, login);
            Assert.True(0 == (int)res["Code"], (string)res["Msg"]);
            Assert.Equal("o-k1", (string)res["Data"].Single()["OrderId"]);
            // An unknown WeChat id gets the "not a clerk" message. A request with no UniqueId gets
            // the parameter error.
            Assert.Equal("用户非顾问!", (string)Post("GetClerkOrderList", new { UniqueId = "wx-nobody" }, login)["Msg"]);
            Assert.Equal("请求参数异常！", (string)Post("GetClerkOrderList", new { }, login)["Msg"]);
        }

        [Fact]
        public void EditOrderTocCancelsTheErpAndMallOrderOnce()
        {
            JObject login = program.LogIn("so-cancel");
            ErpOrder("o-x", "C-so-cancel", "MID-so-cancel", 800);
            // The ERP order and the mall order share OrderId "o-x". The mall order's uniqueId is
            // null.
            MallOrder("o-x", "C-so-cancel", 1, 800, null);
            var res = Post("EditOrderToc", new { OrderId = "o-x", EnabledMark = 1 }, login);
            Assert.True(0 == (int)res["Code"], (string)res["Msg"]);
            // The cancel sets the ERP order to state -1 and the mall order to state 4.
            Assert.Equal(-1, program.Count("SELECT OrderState FROM CyteVex_Order WHERE OrderId = 'o-x'"));
            Assert.Equal(4, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'o-x'"));
            // A second cancel of the same order is refused.
            Assert.Equal("订单已取消", (string)Post("EditOrderToc", new { OrderId = "o-x", EnabledMark = 1 }, login)["Msg"]);
        }

        /// <summary>
        /// The store's mini program (TJ_WeChat_APPMain) and its WeChat Pay merchant (TJ_WisdomStore_WxPayinfo).
        /// </summary>
        private void WxPayMerchant(string customerId, string mchId)
        {
            // The mini program row and the pay info row are linked by APPMainId. The pay info row
            // carries the merchant id that the pay calls use.
            program.Row("TJ_WeChat_APPMain", new { APPMainId = "APP-" + customerId, CustomerId = customerId, CategoryId = 1, AppId = "wx-" + customerId, AppSecret = "secret", Source = 1, Enable = 1 });
            program.Row("TJ_WisdomStore_WxPayinfo", new { WxPayinfoId = "WXP-" + customerId, StoreCustomerId = customerId, APPMainId = "APP-" + customerId, MchId = mchId, SecretKey = "key", SerialNo = "serial", APIV3Key = "v3key", DeleteMark = 0, EnabledMark = 1 });
        }

        [Fact]
        public void WxPayPlaceOrderLogsThePaymentOfTheOrderAndCloseMarksItClosed()
        {
            JObject login = program.LogIn("so-wx");
            WxPayMerchant("C-so-wx", "mch-so-wx");
            ErpOrder("o-wx", "C-so-wx", "MID-so-wx", 1288);
            // orderEntry is sent in lower case, as the operation's request names it.
            var res = Post("WxPayPlaceOrder", new { OpenId = "wx-buyer", orderEntry = new { OrderId = "o-wx" } }, login);
            Assert.True(0 == (int)res["Code"], (string)res["Msg"]);
            Assert.NotNull(res["Data"]);
            // Placing the payment writes a pay log row with PayMark 1 and the order's total of
            // 1288 as Amount.
            Assert.Equal(1288, program.Count("SELECT Amount FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'o-wx' AND PayMark = 1"));

            // CloseWxPayOrder answers no body. It finds the payment by merchant id and order
            // number "NO-" + orderId, and marks the log with PayMark 4.
            PostVoid("CloseWxPayOrder", new { MchId = "mch-so-wx", OrderNo = "NO-o-wx" }, login);
            Assert.Equal(4, program.Count("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'o-wx'"));
        }

        [Fact]
        public void WxPayPlaceOrderNeedsTheStoresMerchant()
        {
            JObject login = program.LogIn("so-nowx");
            // Only the mini program row is written, not the WxPayinfo row, so the merchant lookup
            // fails and the "pay info missing" message comes back.
            program.Row("TJ_WeChat_APPMain", new { APPMainId = "APP-C-so-nowx", CustomerId = "C-so-nowx", CategoryId = 1, AppId = "wx-nowx", AppSecret = "secret", Source = 1, Enable = 1 });
            ErpOrder("o-nowx", "C-so-nowx", "MID-so-nowx", 100);
            Assert.Equal("支付信息不存在", (string)Post("WxPayPlaceOrder", new { OpenId = "wx-buyer", orderEntry = new { OrderId = "o-nowx" } }, login)["Msg"]);
        }

        [Fact]
        public void DoWorkAnswers()
        {
            JObject login = program.LogIn("so-work");
            // DoWork answers no body. The next call checks that the service still answers with
            // code 0.
            PostVoid("DoWork", null, login);
            Assert.Equal(0, (int)Post("GetCartNums", new { }, login)["Code"]);
        }

        [Fact]
        public void PaidWxPayOrderIsBookedAndRefunded()
        {
            JObject login = program.LogIn("so-rf");
            WxPayMerchant("C-so-rf", "mch-so-rf");
            ErpOrder("o-rf", "C-so-rf", "MID-so-rf", 500);
            MallOrder("o-rf", "C-so-rf", 1, 500, null);
            // Places the payment so that a pay log and a payment-side order exist for "NO-o-rf".
            Post("WxPayPlaceOrder", new { OpenId = "wx-payer", orderEntry = new { OrderId = "o-rf" } }, login);
            // A refund before the payment is marked paid is refused.
            Assert.Equal("订单未支付", (string)Post("WxPayRefund", new { out_trade_no = "NO-o-rf", out_refund_no = "RF-1", refund = 10000 }, login)["Msg"]);

            // Marks the payment-side order as paid (trade_state SUCCESS), so the next entry query
            // sees a paid order.
            program.Sql("UPDATE WxPay_StandIn_Order SET trade_state = 'SUCCESS' WHERE out_trade_no = 'NO-o-rf'");
            var entry = Post("GetWxPayOrderEntry", new { OrderNo = "NO-o-rf" }, login);
            Assert.Equal("NO-o-rf", (string)entry["Data"]["OrderNo"]);
            // Reading the paid entry books the payment. The pay log moves to PayMark 2, the ERP
            // order to PayMark 1 and the mall order to PaymentState 3.
            Assert.Equal(2, program.Count("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'o-rf'"));
            Assert.Equal(1, program.Count("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'o-rf'"));
            Assert.Equal(3, program.Count("SELECT PaymentState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'o-rf'"));

            var refund = Post("WxPayRefund", new { out_trade_no = "NO-o-rf", out_refund_no = "RF-1", refund = 10000 }, login);
            Assert.Equal("PROCESSING", (string)refund["Data"]["status"]);
            var query = Post("QueryWxPayRefund", new { out_refund_no = "RF-1" }, login);
            Assert.Equal(10000, (int)query["Data"]["refund"]);
            // The order total 500 comes back as 50000, that is 500 × 100 in hundredths. The refund
            // of 10000 is stored as sent.
            Assert.Equal(50000, (int)query["Data"]["total"]);

            // 平台证书：应答正文是微信支付的 JSON 文本
            using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                // Certificates is called with a raw request because its body must be read as text.
                // Time, Token, AppId and Sign are the headers the service checks.
                string time = RunningProgram.Now().ToString();
                client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                client.Headers["Token"] = (string)login["Token"];
                client.Headers["AppId"] = "21";
                client.Headers["Time"] = time;
                // Sign is the MD5 of the upper-cased string "Token=…AppId=21Time=…AppSecret=…". It
                // must be built from the same Time value as the Time header.
                client.Headers["Sign"] = RunningProgram.Md5(("Token=" + login["Token"] + "AppId=21Time=" + time + "AppSecret=" + program.AppSecret).ToUpper());
                string body = client.UploadString($"http://127.0.0.1:{program.Port}/StoreOrder.svc/Certificates", "{\"data\":{}}");
                // The body is a JSON string whose content is itself JSON, so it is parsed twice:
                // once to get the string and once to get the object.
                var certificates = JObject.Parse((string)JToken.Parse(body));
                Assert.Equal("PLATFORM-mch-so-rf", (string)certificates["data"][0]["serial_no"]);
            }
        }

        [Fact]
        public void ApiTransferOrderTurnsTheMallOrderIntoAStoreOrder()
        {
            JObject login = program.LogIn("so-tr");
            MallOrder("m-tr", "C-so-tr", 1, 700);
            // Transfers mall order m-tr into store order co-tr with order number PO-tr.
            var res = Post("ApiTransferOrder", new { ShopOrderId = "m-tr", OrderId = "co-tr", OrderNo = "PO-tr" }, login);
            Assert.Equal("操作成功！", (string)res["Msg"]);
            // The mall order moves to state 2 and keeps PO-tr as PalletOrderNo. A store order row
            // with that number is written for the same customer.
            Assert.Equal(2, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'm-tr'"));
            Assert.Equal("PO-tr", (string)program.Scalar("SELECT PalletOrderNo FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'm-tr'"));
            Assert.Equal(1, program.Count("SELECT COUNT(*) FROM TJ_WisdomStore_ClientOrder WHERE OrderNo = 'PO-tr' AND CustomerId = 'C-so-tr'"));
            // An unknown mall order id answers a message rather than a refusal code. A missing id
            // is refused.
            Assert.Equal("查无对应商城订单，直接转单！", (string)Post("ApiTransferOrder", new { ShopOrderId = "m-none" }, login)["Msg"]);
            Assert.Equal("商城订单Id不能为空！", (string)Post("ApiTransferOrder", new { }, login)["Msg"]);
        }

        [Fact]
        public void EditOrderDetailHandsTheOrderToTheConsumersClerk()
        {
            JObject login = program.LogIn("so-det");
            // Links clerk k-det to a consumer of this store. EditOrderDetail uses this link to
            // find the clerk the order is handed to.
            program.Row("TJ_WisdomStore_CustomerClerkConsumerLink", new { CustomerClerkConsumerLinkId = "lk-det", CustomerId = "C-so-det", CustomerClerkId = "k-det", ConsumerId = "cm-det" });
            ErpOrder("o-det", "C-so-det", "MID-so-det", 900);
            MallOrder("o-det", "C-so-det", 1, 900, null);
            // The order id is shared by the ERP and mall rows. Both rows get k-det as
            // CustomerEmployeeId, and the ERP row also takes the UniqueId "wx-det".
            var res = Post("EditOrderDetail", new { OrderId = "o-det", UniqueId = "wx-det" }, login);
            Assert.True(0 == (int)res["Code"], (string)res["Msg"]);
            Assert.Equal("k-det", (string)program.Scalar("SELECT CustomerEmployeeId FROM CyteVex_Order WHERE OrderId = 'o-det'"));
            Assert.Equal("wx-det", (string)program.Scalar("SELECT UniqueId FROM CyteVex_Order WHERE OrderId = 'o-det'"));
            Assert.Equal("k-det", (string)program.Scalar("SELECT CustomerEmployeeId FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'o-det'"));
            // The operation refuses a request without UniqueId.
            Assert.Equal("OpenId不能为空！", (string)Post("EditOrderDetail", new { OrderId = "o-det" }, login)["Msg"]);
            JObject other = program.LogIn("so-det2");
            // A second store with no clerk link gets the "link a clerk first" message for the same
            // request.
            Assert.Equal("请先关联专属顾问！", (string)Post("EditOrderDetail", new { OrderId = "o-det", UniqueId = "wx-det" }, other)["Msg"]);
        }

        [Fact]
        public void EditCartTocDeletesTheCartsSetToNone()
        {
            JObject login = program.LogIn("so-ct");
            // Cart rows carry this login's "S-" user id and "MID-" device id, which the Toc cart
            // operations match on.
            program.Row("TJ_WisdomStore_CartShop", new { CartShopId = "cs-1", CartId = "ct-1", CreateUserId = "S-so-ct", CustomerEmployeeId = "MID-so-ct", GoodsId = "P-1", Barcode = "CT1", Quantity = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_CartShop", new { CartShopId = "cs-2", CartId = "ct-2", CreateUserId = "S-so-ct", CustomerEmployeeId = "MID-so-ct", GoodsId = "P-2", Barcode = "CT2", Quantity = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            // Quantity 0 deletes ct-1 by setting EnabledMark to 0. ct-2 keeps EnabledMark 1.
            var res = Post("EditCartToc", new { CartList = new[] { new { CartId = "ct-1", Quantity = 0 } } }, login);
            Assert.Equal("删除成功", (string)res["Msg"]);
            Assert.Equal(0, program.Count("SELECT EnabledMark FROM TJ_WisdomStore_CartShop WHERE CartId = 'ct-1'"));
            Assert.Equal(1, program.Count("SELECT EnabledMark FROM TJ_WisdomStore_CartShop WHERE CartId = 'ct-2'"));
            // A request without CartList is refused.
            Assert.Equal("购物车数组不能为空。", (string)Post("EditCartToc", new { }, login)["Msg"]);
        }

        [Fact]
        public void ExpressInfoNeedsAShippedDeliveredOrderWithItsWaybill()
        {
            JObject login = program.LogIn("so-sf");
            // m-sf is shipped (state 2) and has a store order linked by ReqOrderToc. m-sf-new is
            // in state 1 with no store order.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "m-sf", CustomerId = "C-so-sf", OrderState = 2, AcceptType = 1, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "m-sf-new", CustomerId = "C-so-sf", OrderState = 1, AcceptType = 1, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = "co-sf", CustomerId = "C-so-sf", ReqOrderToc = "m-sf", AcceptMobile = "13812345678", OrderState = 2, EnabledMark = 1, CreateDate = DateTime.Now });
            // The shipped order has a store order but no waybill on it, so there is no express
            // info. The state-1 order finds no match at all.
            Assert.Equal("订单暂无快递信息", (string)Post("GetExpressInfoSF", new { OrderId = "m-sf" }, login)["Msg"]);
            Assert.Equal("查无匹配数据", (string)Post("GetExpressInfoSF", new { OrderId = "m-sf-new" }, login)["Msg"]);
            Assert.Equal("订单Id不能为空！", (string)Post("GetExpressInfoSF", new { }, login)["Msg"]);
        }

        [Fact]
        public void CartAddingRefusesEmptyGoodsAndUnknownOrders()
        {
            JObject login = program.LogIn("so-add");
            // An empty GoodsList is refused, and so is a Barcodes list without a GoodsList.
            Assert.Equal("请选择要加入购物车的产品", (string)Post("AddCart", new { GoodsList = new object[0] }, login)["Msg"]);
            Assert.Equal("商品数组不能为空。", (string)Post("AddCartToc", new { Barcodes = new[] { "X1" } }, login)["Msg"]);
            Assert.Equal("定单号不能为空！", (string)Post("AddCartAgain", new { }, login)["Msg"]);
            // AddCartAgain refuses a missing order id, an unknown order and a live order. Only
            // cancelled orders can be bought again.
            Assert.Equal("未能查询到该定单！", (string)Post("AddCartAgain", new { OrderId = "m-none" }, login)["Msg"]);
            MallOrder("m-live", "C-so-add", 1, 100, null);
            Assert.Equal("有效定单不能重购！", (string)Post("AddCartAgain", new { OrderId = "m-live" }, login)["Msg"]);
        }

        [Fact]
        public void OrderPlacingNeedsTheConsumersClerkAndCartGoods()
        {
            JObject login = program.LogIn("so-ord");
            // A UniqueId with no clerk link is refused before the cart ids are looked at.
            Assert.Equal("请先关联专属顾问！", (string)Post("AddOrder", new { UniqueId = "wx-ord", CartIds = new[] { "c-none" } }, login)["Msg"]);
            Assert.Equal("提交失败，请重试！", (string)Post("AddOrderV1", new { CartIds = new[] { "c-none" } }, login)["Msg"]);
            // PreSettlementDiscount checks for the consumer before the carts. With a UniqueId but
            // no CartIds, it refuses for lack of products.
            Assert.Equal("用户数据不存在!", (string)Post("PreSettlementDiscount", new { CartIds = new[] { "c-none" } }, login)["Msg"]);
            Assert.Equal("请选择产品!", (string)Post("PreSettlementDiscount", new { UniqueId = "wx-ord" }, login)["Msg"]);
        }

        [Fact]
        public void EmptyCartsListNothing()
        {
            JObject login = program.LogIn("so-empty");
            var cart = Post("GetCartList", new { }, login);
            Assert.Equal(0, (int)cart["Code"]);
            // With no carts, Data may be null or an empty array, and either passes.
            Assert.True(cart["Data"] == null || !cart["Data"].HasValues);
            var toc = Post("GetCartListToc", new { }, login);
            Assert.True(toc["Data"] == null || !toc["Data"].HasValues);
        }

        [Fact]
        public void PostingAMallOrderToTheErpKeepsIt()
        {
            JObject login = program.LogIn("so-post");
            MallOrder("m-post", "C-so-post", 2, 300);
            // The operation answers no body. resOrder names the mall order, and zJOrderInfo is
            // sent empty.
            PostVoid("TALBERENPostOrderToERP", new { resOrder = new { OrderId = "m-post", OrderNo = "NO-m-post" }, zJOrderInfo = new { } }, login);
            // The pause gives the operation time before the rows are read back.
            System.Threading.Thread.Sleep(1500);
            // After the call the order keeps state 2 and still has exactly one row.
            Assert.Equal(2, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'm-post'"));
            Assert.Equal(1, program.Count("SELECT COUNT(*) FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'm-post'"));
        }

        [Fact]
        public void EditCartTocSavesTheQuantityOfAGoldLine()
        {
            JObject login = program.LogIn("so-ctq");
            // The line's GoodsId points at a gold product in ERP_Product, which the quantity edit
            // reads for this cart line.
            program.Row("ERP_Product", new { ProductId = "P-ctq", ProductCode = "G-ctq", ProductName = "足金吊坠", ProductIntId = 1, CategoryItemId = "CI1", CategoryId = "C1", ClassificationId = "K1", GoldTypeId = "b001d938-7f4e-3ffa-46d2-2d8d69afa54f", GoldTypeName = "足金", PriceMechanismId = "CDF954E5-D8A8-5DA0-BDD2-747DD45940F4", ImageUrl = "p.png", GoldWeight = 3.5, WorkFee = 10.0, OtherFee = 0.0, InlayMark = 0, SortCode = 1, CreateDate = "2026-01-01 10:00:00" });
            program.Row("TJ_WisdomStore_CartShop", new { CartShopId = "cs-q", CartId = "ct-q", CreateUserId = "S-so-ctq", CustomerEmployeeId = "MID-so-ctq", GoodsId = "P-ctq", Barcode = "G-ctq", Quantity = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            // A quantity above 0 is saved, with code 0 and the "modified" message. Compare
            // quantity 0 in EditCartTocDeletesTheCartsSetToNone, which disables the line.
            var res = Post("EditCartToc", new { CartList = new[] { new { CartId = "ct-q", Quantity = 2 } } }, login);
            Assert.Equal((0, "修改成功"), ((int)res["Code"], (string)res["Msg"]));
            Assert.Equal(2, program.Count("SELECT Quantity FROM TJ_WisdomStore_CartShop WHERE CartId = 'ct-q'"));
        }

        [Fact]
        public void StoreOrderListDoesNotAnswerSuccessWithOrdersLeftOut()
        {
            JObject login = program.LogIn("so-lost");
            MallOrder("m-lost1", "C-so-lost", 1, 1000);
            MallOrder("m-lost2", "C-so-lost", 3, 2000);
            // 一条明细没有商品快照（GoodsJson），这张定单转换出错
            program.Row("TJ_WisdomStore_ClientOrderEntryToc", new { OrderEntryId = "me-lost", OrderId = "m-lost1", GoodsId = "P-lost", Title = "足金戒指", Barcode = "L1", Quantity = 1, SellPrice = 1000.0 });
            var list = Post("GetStoreOrderList", new { OrderSearch = new { }, Pagination = new { Page = 1, Rows = 10 } }, login);
            // The test passes when the list either answers a non-zero code or lists both orders. A
            // success code with fewer than two orders fails it.
            Assert.False(0 == (int)list["Code"] && list["Data"].Count() < 2, list.ToString());
        }
    }
}
