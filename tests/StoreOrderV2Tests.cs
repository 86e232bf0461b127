/*
 * Drives the StoreOrderV2 operations of a running program over HTTP and checks both the answers
 * and the database rows they leave behind. Each test seeds rows through the shared RunningProgram
 * fixture, posts an operation with the logged-in store's token, then reads the answer's Code, Msg
 * and Data or queries tables with Scalar and Count. The main store's login, a consumer row for
 * "wx-c1" and a gold price row are set up per test. Tests that count orders, pay logs or carts log
 * in as a separate store through RunningProgramStore, so rows seeded by other tests under the main
 * store do not shift their numbers.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// StoreOrderV2's operations, through the running program: the logged-in store's carts and orders (the ERP's cart and
    /// order tables, the mall's order tables), pay requests, refunds and pay logs.
    /// </summary>
    public class StoreOrderV2Tests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Goods snapshot written into mall order entries; one test seeds an entry without it to
        /// make an order fail conversion.
        /// </summary>
        private const string GoodsJson = "{\"ProductId\":\"G1\",\"Title\":\"足金手镯\"}";
        private readonly RunningProgram program;
        /// <summary>
        /// Token and CustomerId come from the main login; every Post and every seeded row uses
        /// them, so all rows here belong to that one store.
        /// </summary>
        private readonly string token;
        private readonly string store;

        public StoreOrderV2Tests(RunningProgram program)
        {
            // xUnit builds a new instance for each test while the class fixture is shared, so the
            // login and the two seed rows below run once per test against the same program.
            this.program = program;
            var login = program.LogIn();
            token = (string)login["Token"];
            store = (string)login["CustomerId"];
            program.Row("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "C1", CustomerId = store, OpenId = "wx-c1", RealName = "张三", Mobile = "13800000001", ConsumerCode = "C-1", ConsumerIntId = 1, CreateDate = DateTime.Now });
            program.Row("ERP_GoldPrice", new { GoldName = "BaseAU", Title = "足金料价", Price = 500.5m, UpTime = DateTime.Now });
        }

        private JObject Post(string operation, object data = null)
        {
            // A null payload becomes an empty object so the operation always receives a body; the
            // main store's token is always sent.
            return program.Post("StoreOrderV2", operation, data ?? new { }, token: token);
        }

        /// <summary>
        /// 商城订单：商城的订单行与明细，ERP 的订单行与明细
        /// </summary>
        private void Order(string id, int orderState = 1, int paymentState = 1, decimal total = 520m, string uniqueId = "wx-c1")
        {
            // The same id is written into both the mall tables and the ERP tables, with OrderNo
            // "NO-"+id, entry id "E-"+id and barcode "B-"+id; for example Order("O-e1", total:
            // 1314m) gives OrderNo "NO-O-e1" and an entry whose CostPrice is 1314. The mall side
            // stores money as decimal and the ERP side as double.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = id, OrderNo = "NO-" + id, CustomerId = store, UniqueId = uniqueId, NickName = "顾客", OrderState = orderState, PaymentState = paymentState, ExpressState = 1, AcceptType = 1, TotalPrice = total, TotalSellPrice = total, OrderCategory = 6, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderEntryToc", new { OrderEntryId = "E-" + id, OrderId = id, GoodsId = "G1", Title = "足金手镯", Barcode = "B-" + id, Quantity = 1, GoldWeight = 10.5m, SellPrice = total, CostPrice = total, GoodsJson = GoodsJson, StockJson = "{}" });
            program.Row("CyteVex_Order", new { OrderId = id, OrderNo = "NO-" + id, UserId = store, UniqueId = uniqueId, OrderState = orderState, PayMark = 0, EnabledMark = 1, DeleteMark = 0, TotalQuantity = 1, TotalSellPrice = (double)total, CreateDate = DateTime.Now });
            program.Row("CyteVex_OrderEntry", new { OrderEntryId = "E-" + id, OrderId = id, GoodsId = "G1", Barcode = "B-" + id, Title = "足金手镯", Quantity = 1, GoldWeight = 10.5, SellPrice = (double)total, PartGoodsJson = "{}" });
        }

        private void Cart(string id, string barcode, int quantity = 1, string uniqueId = "wx-c1")
        {
            // Cart rows go into the ERP cart table only, each at a SellPrice of 520 and tied to a
            // member through UniqueId.
            program.Row("CyteVex_OrderCart", new { CartId = id, UserId = store, UniqueId = uniqueId, GoodsId = "G1", GoodsNo = "GN1", Barcode = barcode, Title = "足金手镯", Quantity = quantity, SellPrice = 520.0, DeleteMark = 0, CreateDate = DateTime.Now });
        }

        private static string Msg(JObject answer)
        {
            // Most failure checks compare only this message, not the Code.
            return (string)answer["Msg"];
        }

        #region 购物车
        [Fact]
        public void GetCartNumsSumsTheMembersCartQuantities()
        {
            // Member "wx-n" holds quantities 1 and 3, so the sum is 4; the 5 pieces of "wx-other"
            // must be left out.
            Cart("K-n1", "B-n1", 1, "wx-n");
            Cart("K-n2", "B-n2", 3, "wx-n");
            Cart("K-o1", "B-o1", 5, "wx-other");
            Assert.Equal(4, (int)Post("GetCartNums", new { UniqueId = "wx-n" })["Data"]);
        }

        [Fact]
        public void GetCartBarcodeListGivesTheBarcodesOfTheChosenCarts()
        {
            Cart("K-b1", "B-b1");
            Cart("K-b2", "B-b2");
            Cart("K-b3", "B-b3");
            // The answer's order is not relied on, so barcodes are sorted before comparing; K-b3
            // was not chosen and must not appear.
            Assert.Equal(new[] { "B-b1", "B-b2" }, Post("GetCartBarcodeList", new { CartIds = new[] { "K-b1", "K-b2" } })["Data"].Select(t => (string)t).OrderBy(t => t));
        }

        [Fact]
        public void CartChecksAnswerTheCodesMessages()
        {
            // Each call omits or lacks something the operation needs and expects the refusal
            // message: no carts for an unknown member, no cart array, no cart chosen, and no
            // advisor linked to "wx-c1".
            Assert.Equal("查无数据", Msg(Post("GetCartListToc", new { UniqueId = "wx-none" })));
            Assert.Equal("购物车数组不能为空。", Msg(Post("EditCartToc", new { UniqueId = "wx-c1", Quantity = 3 })));
            Assert.Equal("请选择要修改的购物车商品", Msg(Post("EditCart", new { UniqueId = "wx-c1" })));
            Assert.Equal("请先关联专属顾问！", Msg(Post("AddCartToc", new { UniqueId = "wx-c1", Barcodes = new[] { "B9" } })));
        }

        [Fact]
        public void AddCartAgainRefusesAnOrderStillValid()
        {
            // OrderState 1 from the helper is an order still in force, which AddCartAgain refuses
            // to rebuy.
            Order("O-again");
            Assert.Equal("有效定单不能重购！", Msg(Post("AddCartAgain", new { UniqueId = "wx-c1", OrderId = "O-again" })));
        }
        #endregion

        #region 订单
        [Fact]
        public void OrderEntriesAnswerTheOrderAndItsGoods()
        {
            Order("O-e1", total: 1314m);
            // The same order is read through the member view, the plain view and the store view;
            // the store view must also carry the entry's CostPrice, 1314 here.
            var toc = Post("GetOrderEntryToc", new { UniqueId = "wx-c1", OrderId = "O-e1" })["Data"];
            Assert.Equal("NO-O-e1", (string)toc["OrderNo"]);
            Assert.Equal("足金手镯", (string)toc["OrderEntry"].First()["Title"]);
            Assert.Equal("NO-O-e1", (string)Post("GetOrderEntry", new { UniqueId = "wx-c1", OrderId = "O-e1" })["Data"]["OrderNo"]);
            var store = Post("GetStoreOrderEntry", new { OrderId = "O-e1" })["Data"];
            Assert.Equal("NO-O-e1", (string)store["OrderNo"]);
            Assert.Equal(1314m, (decimal)store["OrderEntry"].First()["CostPrice"]);
        }

        [Fact]
        public void AV1OrderViewThenAV2OneBothAnswerOnAFreshProgram()
        {
            // V1 and V2 keep their own product lists under the same reset marks: each loads its own
            using (var fresh = new RunningProgram())
            {
                // A fresh program starts with nothing loaded, and a new store login keeps these
                // rows apart from the shared fixture.
                var other = new RunningProgramStore(fresh, "store710");
                other.Order("O-fresh");
                // Posting to "StoreOrder" first reaches the V1 service; the next call uses the
                // default StoreOrderV2 service on the same program.
                Assert.Equal("NO-O-fresh", (string)other.Post("GetOrderEntryToc", new { UniqueId = "wx-c1", OrderId = "O-fresh" }, "StoreOrder")["Data"]["OrderNo"]);
                Assert.Equal("NO-O-fresh", (string)other.Post("GetOrderEntry", new { UniqueId = "wx-c1", OrderId = "O-fresh" })["Data"]["OrderNo"]);
            }
        }

        [Fact]
        public void OrderListsOfAMemberWithoutOrdersAreEmpty()
        {
            foreach (var op in new[] { "GetOrderListToc", "GetConsumerOrderListToc", "GetOrderList" })
            {
                // A member with no orders must still get a success message and a RecordCount of 0
                // from each of the three list operations.
                var answer = Post(op, new { UniqueId = "wx-nobody", OrderSearch = new { } });
                Assert.Equal("请求成功", Msg(answer));
                Assert.Equal(0, (int)answer["RecordCount"]);
            }
        }

        [Fact]
        public void CartGoodsAreOrderedThenListedAndReadBack()
        {
            // A separate store whose only orders are the two made below, so the list count of 2
            // holds.
            var other = new RunningProgramStore(program, "store705");
            other.Goods("P-705", "BC-705", 10.2);
            other.Goods("P-705b", "BC-705b", 9.8);
            var added = other.Post("AddCart", new { GoodsNo = "GN-P-705", GoodsList = new[] { new { ProductId = "P-705", Barcode = "BC-705", Quantity = 1 } } });
            Assert.Equal("加入购物车成功", Msg(added));
            var cart = other.Post("GetCartList", new { })["Data"].Single();
            // The expected sell price is the cart's gold price times the 10.2 weight, rounded to a
            // whole number; for example a gold price of 500 gives 5100. Math.Round uses banker's
            // rounding on an exact .5.
            double price = Math.Round((double)cart["GoldPrice"] * 10.2);
            Assert.Equal("BC-705", (string)cart["Barcode"]);
            Assert.Equal(price, (double)cart["SellPrice"], 2);

            var order = other.Post("AddOrder", new { CartIds = new[] { (string)cart["CartId"] } });
            Assert.Equal("提交成功！", Msg(order));
            string orderId = (string)order["Data"]["Success"]["OrderId"];
            // Here AddCart's Data is read as one cart id string, which AddOrderV1 then orders.
            var cart2 = (string)other.Post("AddCart", new { GoodsNo = "GN-P-705b", GoodsList = new[] { new { ProductId = "P-705b", Barcode = "BC-705b", Quantity = 1 } } })["Data"].Single();
            Assert.Equal("提交成功！", Msg(other.Post("AddOrderV1", new { CartIds = new[] { cart2 } })));

            var listed = other.Post("GetOrderList", new { OrderSearch = new { } })["Data"];
            // Both AddOrder and AddOrderV1 must have created an order for this store, and the
            // first order's total must equal the cart's sell price.
            Assert.Equal(2, listed.Count());
            Assert.Equal(price, (double)listed.Single(t => (string)t["OrderId"] == orderId)["TotalSellPrice"], 2);
            // Each order carries one entry, so the two barcodes must come back one per order,
            // sorted before comparing.
            Assert.Equal(new[] { "BC-705", "BC-705b" }, other.Post("GetOrderListToc", new { OrderSearch = new { } })["Data"].Select(t => (string)t["OrderEntry"].Single()["Barcode"]).OrderBy(t => t));
            var entry = other.Post("GetOrderEntry", new { OrderId = orderId })["Data"];
            Assert.Equal((string)order["Data"]["Success"]["OrderNo"], (string)entry["OrderNo"]);
            Assert.Equal("BC-705", (string)entry["OrderEntry"].Single()["Barcode"]);
        }

        [Fact]
        public void AddCartTocPutsTheStockPieceInTheCartOnce()
        {
            var other = new RunningProgramStore(program, "store-toc");
            other.Goods("P-toc", "BC-toc", 10.2);
            // An ERP_Product row is seeded whose ProductCode matches the "GN-"+productId goods
            // number that Goods uses.
            program.Row("ERP_Product", new { ProductId = "P-toc", ProductCode = "GN-P-toc", ProductName = "足金手镯", ProductIntId = 1, CategoryItemId = "CI1", CategoryId = "C1", ClassificationId = "K1", GoldTypeName = "足金", ImageUrl = "p.png", GoldWeight = 10.2, InlayMark = 0, SortCode = 1, CreateDate = "2026-01-01 10:00:00" });
            // The barcode is given both in Barcodes and in GoodsList; the checks below require
            // exactly one cart row for it.
            var added = other.Post("AddCartToc", new { Barcodes = new[] { "BC-toc" }, GoodsList = new[] { new { ProductId = "P-toc", Barcode = "BC-toc", Quantity = 1 } } });
            Assert.Equal("添加成功！", Msg(added));
            Assert.Single(added["Data"]);
            Assert.Equal(1, program.Count("SELECT COUNT(*) FROM TJ_WisdomStore_CartShop WHERE Barcode = 'BC-toc'"));
        }

        [Fact]
        public void OrderListConditionNumsCountsTheStoresOrders()
        {
            var other = new RunningProgramStore(program, "store702");
            other.Order("O-c1");
            other.Order("O-c2");
            // Only the two orders seeded for store702 may be counted.
            Assert.Equal(2, (int)other.Post("OrderListConditionNums", new { })["Data"]["GoodsNums"]);
        }

        [Fact]
        public void GetStoreOrderConditionModelOffersTheDateRanges()
        {
            var items = Post("GetStoreOrderConditionModel")["Data"]["WinProductListConditionItems"];
            var dates = items.First(t => (string)t["SearchKey"] == "CreateDateMark")["SelectdItems"];
            // The date filter must offer exactly these four ranges in this order.
            Assert.Equal(new[] { "近3天", "1个月内", "3个月内", "半年内" }, dates.Select(t => (string)t["Name"]));
        }

        [Fact]
        public void EditOrderChangesTheErpOrder()
        {
            Order("O-ed");
            // The first edit sets the ERP order's PayMark to 1; a second edit of the same order is
            // then refused as already paid.
            var answer = Post("EditOrder", new { OrderId = "O-ed", UserId = store, PayMark = 1, PaymentNo = "P-1" });
            Assert.Equal("修改成功", Msg(answer));
            Assert.Equal(1L, program.Scalar("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'O-ed'"));
            Assert.Equal("订单已支付", Msg(Post("EditOrder", new { OrderId = "O-ed", UserId = store, PayMark = 1 })));
        }

        [Fact]
        public void ApiTransferOrderConfirmsTheMallOrder()
        {
            Order("O-tr");
            Assert.Equal("操作成功！", Msg(Post("ApiTransferOrder", new { ShopOrderId = "O-tr" })));
            // Confirming through the shop order id moves the mall order's OrderState from 1 to 2.
            Assert.Equal(2L, program.Scalar("SELECT OrderState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'O-tr'"));
        }

        [Fact]
        public void OrderChecksAnswerTheCodesMessages()
        {
            // Member "wx-c1" is not an advisor, so the three advisor views refuse; the store order
            // list then needs OrderSearch and a pagination object in that order.
            Assert.Equal("用户非顾问!", Msg(Post("GetClerkOrderList", new { UniqueId = "wx-c1" })));
            Assert.Equal("用户非顾问，无法获取订单列表!", Msg(Post("GetClerkOrderEntry", new { OrderId = "O1", UniqueId = "wx-c1" })));
            Assert.Equal("用户非顾问，无法获取订单列表!", Msg(Post("GetStatisticClerkOrderModel", new { UniqueId = "wx-c1" })));
            Assert.Equal("查询参数不能为null！", Msg(Post("GetStoreOrderList", new { })));
            Assert.Equal("分页参数不能为null！", Msg(Post("GetStoreOrderList", new { OrderSearch = new { } })));
            Assert.Equal("OpenId不能为空！", Msg(Post("EditOrderDetail", new { OrderId = "O1", UserId = store })));
            Assert.Equal("请先关联专属顾问！", Msg(Post("EditOrderToc", new { OrderId = "O1", UniqueId = "wx-c1", ExpressMark = 1 })));
            Assert.Equal("订单不存在！", Msg(Post("ApiEditOrderStatus", new { OrderId = "O-none", ConfirmMark = 1 })));
            Assert.Equal("请求参数不能为空!", Msg(Post("GetReportPath", new { })));
            Assert.Equal("查无匹配数据", Msg(Post("GetExpressInfoSF", new { OrderId = "O-none" })));
        }

        [Fact]
        public void ApiEditOrderStatusCancelsALiveOrder()
        {
            // The cancel acts on TJ_WisdomStore_ClientOrder, not on the Toc order table used by
            // the Order helper.
            program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = "CO-c", CustomerId = store, OrderState = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            Assert.Equal("取消成功！", Msg(Post("ApiEditOrderStatus", new { OrderId = "CO-c", EnabledMark = 1 })));
            // Count reads the selected OrderState value here, so 4 is the state the cancel wrote.
            Assert.Equal(4, program.Count("SELECT OrderState FROM TJ_WisdomStore_ClientOrder WHERE OrderId = 'CO-c'"));
        }

        [Fact]
        public void AddOrderIsRefusedOutsideTheStoresBusinessHours()
        {
            var other = new RunningProgramStore(program, "store703");
            var now = DateTime.Now;
            // The store's hours open two hours from now and close an hour after that, so the order
            // is placed outside them.
            program.Row("TJ_WisdomStore_BusinessHours", new { CustomerId = other.Store, StartTime = now.AddHours(2).ToString("HH:mm"), EndTime = now.AddHours(3).ToString("HH:mm") });
            Assert.Equal("提交失败，不在商城营业时间！", Msg(other.Post("AddOrder", new { UniqueId = "wx-c1", CartIds = new[] { "K1" } })));
            // 未设营业时间：全天营业，空购物车提交失败
            Assert.Equal("提交失败，请重试！", Msg(new RunningProgramStore(program, "store708").Post("AddOrder", new { CartIds = new[] { "K-none" } })));
        }

        [Fact]
        public void PreSettlementWithoutCouponsDiscountsNothing()
        {
            Cart("K-pre", "B-pre");
            var data = Post("PreSettlementDiscount", new { UniqueId = "wx-c1", CartIds = new[] { "K-pre" } })["Data"];
            // With no coupons, the default discount amount must be 0.
            Assert.Equal(0m, (decimal)data["DefaultAmount"]);
        }

        [Fact]
        public void UpOrderStateTempAnswersSuccess()
        {
            // Code 0 is the success answer.
            Assert.Equal(0, (int)Post("UpOrderStateTemp", new { OrderId = "O1" })["Code"]);
        }
        #endregion

        #region 支付与退款
        [Fact]
        public void GetResPayLogListListsTheStoresRecentPayLogs()
        {
            var other = new RunningProgramStore(program, "store704");
            // PL1 is recent and belongs to the store, PL2 is six months old, and PL3 belongs to
            // another customer, so only NO-pl1 may be listed.
            program.Row("TJ_WisdomStore_ConsumerPayLog", new { PayLogId = "PL1", CustomerId = other.Store, OrderNo = "NO-pl1", CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ConsumerPayLog", new { PayLogId = "PL2", CustomerId = other.Store, OrderNo = "NO-pl2", CreateDate = DateTime.Now.AddMonths(-6) });
            program.Row("TJ_WisdomStore_ConsumerPayLog", new { PayLogId = "PL3", CustomerId = "someone-else", OrderNo = "NO-pl3", CreateDate = DateTime.Now });
            var logs = other.Post("GetResPayLogList", new { OrderSearch = new { } })["Data"];
            Assert.Equal(new[] { "NO-pl1" }, logs.Select(t => (string)t["OrderNo"]));
        }

        [Fact]
        public void WxPayPlaceOrderStaysUnpaidUntilTheTradeIsPaid()
        {
            var other = new RunningProgramStore(program, "store706");
            other.WxPayMerchant("mch-706");
            other.Order("O-706");
            // The helper's order total is 100, so the trade below must hold 10000 in the smallest
            // currency unit.
            var place = other.Post("WxPayPlaceOrder", new { OpenId = "wx-c1", orderEntry = new { OrderId = "O-706" } });
            Assert.Equal(0, (int)place["Code"]);
            Assert.StartsWith("prepay_id=", (string)place["Data"]["package"]);
            // Both trade columns are compared as one tuple: the pay request stays NOTPAY with
            // total 10000.
            Assert.Equal(("NOTPAY", 10000L), ((string)program.Scalar("SELECT trade_state FROM WxPay_StandIn_Order WHERE out_trade_no = 'NO-O-706'"), (long)program.Scalar("SELECT total FROM WxPay_StandIn_Order WHERE out_trade_no = 'NO-O-706'")));
            // Count reads the pay log's Amount, which must equal the seeded total of 100 on a log
            // row marked PayMark 1.
            Assert.Equal(100, program.Count("SELECT Amount FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-706' AND PayMark = 1"));

            // Querying an unpaid trade answers the order number, moves the pay log's PayMark to 5
            // and leaves the ERP order's PayMark at 0.
            Assert.Equal("NO-O-706", (string)other.Post("ExecQueryRefund", new { OrderNo = "NO-O-706" })["Data"]["OrderNo"]);
            Assert.Equal(5, program.Count("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-706'"));
            Assert.Equal(0, program.Count("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'O-706'"));

            // The trade row is marked paid directly so the next query finds a successful trade.
            program.Sql("UPDATE WxPay_StandIn_Order SET trade_state = 'SUCCESS', transaction_id = 'T-706', success_time = '2026-01-01T10:05:00+08:00' WHERE out_trade_no = 'NO-O-706'");
            other.Post("ExecQueryRefund", new { OrderNo = "NO-O-706" });
            // After the query sees the paid trade, the pay log's PayMark becomes 2 and the ERP
            // order's PayMark 1, and placing the order again is refused as already paid.
            Assert.Equal(2, program.Count("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-706'"));
            Assert.Equal(1, program.Count("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'O-706'"));
            Assert.Equal("订单已支付", Msg(other.Post("WxPayPlaceOrder", new { OpenId = "wx-c1", orderEntry = new { OrderId = "O-706" } })));
        }

        [Fact]
        public void CloseWxPayOrderClosesThePayRequestAndCertificatesNameTheMerchant()
        {
            var other = new RunningProgramStore(program, "store707");
            other.WxPayMerchant("mch-707");
            other.Order("O-707");
            other.Post("WxPayPlaceOrder", new { OpenId = "wx-payer", orderEntry = new { OrderId = "O-707" } });
            // Raw is used because this operation's answer is read as plain text and not as a
            // JObject.
            other.Raw("CloseWxPayOrder", new { MchId = "mch-707", OrderNo = "NO-O-707" });
            // Closing sets the pay log's PayMark to 4 and the trade's state to CLOSED.
            Assert.Equal(4, program.Count("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-707'"));
            Assert.Equal("CLOSED", (string)program.Scalar("SELECT trade_state FROM WxPay_StandIn_Order WHERE out_trade_no = 'NO-O-707'"));

            // The body is a JSON string holding JSON, so it is parsed once to get the string and
            // again to get the object.
            var certificates = JObject.Parse((string)JToken.Parse(other.Raw("Certificates", new { })));
            // The first certificate's serial carries the store's merchant id after a fixed prefix.
            Assert.Equal("PLATFORM-mch-707", (string)certificates["data"][0]["serial_no"]);
            // DoWork answers an empty body.
            Assert.Equal("", other.Raw("DoWork", new { }));
        }

        [Fact]
        public void PayCategoriesAreTheStoresEnabledOnes()
        {
            var other = new RunningProgramStore(program, "store709");
            program.Row("TJ_WisdomStore_CustomerShopPayCategory", new { CustomerShopPayCategoryId = "pc-709a", CustomerId = other.Store, PayCategoryName = "微信", PayCategory = 1, SortCode = 1, EnabledMark = 1, DeleteMark = 0 });
            program.Row("TJ_WisdomStore_CustomerShopPayCategory", new { CustomerShopPayCategoryId = "pc-709b", CustomerId = other.Store, PayCategoryName = "停用", PayCategory = 2, SortCode = 2, EnabledMark = 0, DeleteMark = 0 });
            // The list keeps only the enabled category, while reading one category by id still
            // returns the disabled one.
            Assert.Equal("pc-709a", (string)other.Post("CustomerShopPayCategoryList", new { })["Data"].Single()["CustomerShopPayCategoryId"]);
            Assert.Equal("停用", (string)other.Post("CustomerShopPayCategory", new { CustomerShopPayCategoryId = "pc-709b" })["Data"]["PayCategoryName"]);
        }

        [Fact]
        public void PayAndRefundNeedTheStoresPaySettings()
        {
            Order("O-pay");
            // The main store has no pay categories and no WeChat pay settings, so each pay and
            // refund call below is refused.
            Assert.Equal(0, Post("CustomerShopPayCategoryList", new { })["Data"].Count());
            Assert.Equal("编号不能为空", Msg(Post("CustomerShopPayCategory", new { })));
            Assert.Equal("小程序正在加急申请中，请等待...", Msg(Post("WxPayPlaceOrder", new { OrderId = "O-pay", UniqueId = "wx-c1" })));
            Assert.Equal("支付信息不存在", Msg(Post("WxPayRefund", new { OrderId = "O-pay" })));
            Assert.Equal("支付信息不存在", Msg(Post("QueryWxPayRefund", new { OutRefundNo = "R-pay" })));
            Assert.Equal("支付信息不存在", Msg(Post("ExecQueryRefund", new { OrderId = "O-pay" })));
        }

        [Fact]
        public void EditCartTocSavesTheQuantityOfAGoldLine()
        {
            var other = new RunningProgramStore(program, "store711");
            program.Row("ERP_Product", new { ProductId = "P-711", ProductCode = "G-711", ProductName = "足金吊坠", ProductIntId = 1, CategoryItemId = "CI1", CategoryId = "C1", ClassificationId = "K1", GoldTypeId = "b001d938-7f4e-3ffa-46d2-2d8d69afa54f", GoldTypeName = "足金", PriceMechanismId = "CDF954E5-D8A8-5DA0-BDD2-747DD45940F4", ImageUrl = "p.png", GoldWeight = 3.5, WorkFee = 10.0, OtherFee = 0.0, InlayMark = 0, SortCode = 1, CreateDate = "2026-01-01 10:00:00" });
            // The cart row is seeded straight into TJ_WisdomStore_CartShop, with user fields
            // carrying the store711 login name, before editing its quantity.
            program.Row("TJ_WisdomStore_CartShop", new { CartShopId = "cs-711", CartId = "ct-711", CreateUserId = "S-store711", CustomerEmployeeId = "MID-store711", GoodsId = "P-711", Barcode = "G-711", Quantity = 1, EnabledMark = 1, CreateDate = DateTime.Now });
            var res = other.Post("EditCartToc", new { CartList = new[] { new { CartId = "ct-711", Quantity = 2 } } });
            // Code and message are checked together, then the stored Quantity must have moved from
            // 1 to 2.
            Assert.Equal((0, "修改成功"), ((int)res["Code"], Msg(res)));
            Assert.Equal(2, program.Count("SELECT Quantity FROM TJ_WisdomStore_CartShop WHERE CartId = 'ct-711'"));
        }
        #endregion

        /// <summary>
        /// 另一家门店（自己的登录），其订单计数不受别的测试影响
        /// </summary>
        private class RunningProgramStore
        {
            private readonly RunningProgram program;
            private readonly string token;
            private readonly string store;

            /// <summary>
            /// Lets tests seed rows under this store's CustomerId.
            /// </summary>
            public string Store
            {
                get { return store; }
            }

            /// <summary>
            /// Each login name gives its own token and CustomerId, so rows seeded under Store are
            /// seen only by this store's calls.
            /// </summary>
            public RunningProgramStore(RunningProgram program, string loginName)
            {
                this.program = program;
                var login = program.LogIn(loginName);
                token = (string)login["Token"];
                store = (string)login["CustomerId"];
            }

            /// <summary>
            /// Calls go to StoreOrderV2 with app id "21" unless a test names another service or app
            /// id.
            /// </summary>
            public JObject Post(string operation, object data, string service = "StoreOrderV2", string appId = "21")
            {
                return program.Post(service, operation, data, token: token, appId: appId);
            }

            /// <summary>
            /// 门店的一件足金商品（价格体系定价）及其 ERP 库存，门店全天营业
            /// </summary>
            public void Goods(string productId, string barcode, double weight)
            {
                // The table creation is guarded by IF NOT EXISTS so several tests can seed goods
                // on the same program, but StockId "S-"+barcode is a primary key in both stock
                // tables, so each barcode can be seeded only once per program.
                program.SeedPriceSystem();
                program.SeedProduct(productId, store, "足金手镯", 1, "GN-" + productId);
                program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_Stock (StockId TEXT PRIMARY KEY, ProductId TEXT, GoodsNo TEXT, Barcode TEXT, GoldWeight REAL, StockSize TEXT, StockNums INTEGER, EnabledMark INTEGER)");
                program.Sql("CREATE TABLE IF NOT EXISTS ERP_Stock (StockId TEXT PRIMARY KEY, ProductId TEXT, GoodsNo TEXT, Barcode TEXT, InnerNumber TEXT, GoldWeight REAL, CostPrice REAL, WorkFee REAL, SaleOtherFeePrice REAL, Nums INTEGER, StockSize TEXT, CertificateNo TEXT, StockTotalWeight REAL, MSWeight REAL, MSNums INTEGER, Color TEXT, Clarity TEXT, FSWeight REAL, FSNums INTEGER, EnabledMark INTEGER)");
                program.Sql($"INSERT INTO TJ_WisdomStore_Stock (StockId, ProductId, GoodsNo, Barcode, GoldWeight, StockSize, StockNums, EnabledMark) VALUES ('S-{barcode}', '{productId}', 'GN-{productId}', '{barcode}', {weight}, '16', 1, 1)");
                program.Sql($"INSERT INTO ERP_Stock (StockId, ProductId, GoodsNo, Barcode, InnerNumber, GoldWeight, CostPrice, SaleOtherFeePrice, StockSize, StockTotalWeight, MSWeight, MSNums, FSWeight, FSNums, EnabledMark) VALUES ('S-{barcode}', '{productId}', 'GN-{productId}', '{barcode}', 'IN-{barcode}', {weight}, 0, 0, '16', {weight}, 0, 0, 0, 0, 1)");
                // Opening hours run from an hour ago to an hour from now, so orders placed during
                // the test fall inside them.
                program.Row("TJ_WisdomStore_BusinessHours", new { CustomerId = store, StartTime = DateTime.Now.AddHours(-1).ToString("HH:mm"), EndTime = DateTime.Now.AddHours(1).ToString("HH:mm") });
            }

            /// <summary>
            /// 门店的小程序（TJ_WeChat_APPMain）及其微信支付商户（TJ_WisdomStore_WxPayinfo）
            /// </summary>
            public void WxPayMerchant(string mchId)
            {
                // The app row and the pay settings are linked through APPMainId "APP-"+store, and
                // the pay settings name the given merchant id.
                program.Row("TJ_WeChat_APPMain", new { APPMainId = "APP-" + store, CustomerId = store, CategoryId = 1, AppId = "wx-" + store, AppSecret = "secret", Source = 1, Enable = 1 });
                program.Row("TJ_WisdomStore_WxPayinfo", new { WxPayinfoId = "WXP-" + store, StoreCustomerId = store, APPMainId = "APP-" + store, MchId = mchId, SecretKey = "key", SerialNo = "serial", APIV3Key = "v3key", DeleteMark = 0, EnabledMark = 1 });
            }

            /// <summary>
            /// 应答正文原样（无返回值或返回文本的操作）
            /// </summary>
            public string Raw(string operation, object data)
            {
                // The signed headers are built here by hand: Sign is the MD5 of
                // "Token=…AppId=21Time=…AppSecret=…" upper-cased, and the time sent must be the
                // one that was signed.
                string time = RunningProgram.Now().ToString();
                using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                {
                    client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                    client.Headers["Token"] = token;
                    client.Headers["AppId"] = "21";
                    client.Headers["Time"] = time;
                    client.Headers["Sign"] = RunningProgram.Md5(("Token=" + token + "AppId=21Time=" + time + "AppSecret=" + program.AppSecret).ToUpper());
                    // The payload is wrapped as {"data": …} and posted as UTF-8 JSON; the body is
                    // returned unparsed.
                    return client.UploadString($"http://127.0.0.1:{program.Port}/StoreOrderV2.svc/{operation}", Newtonsoft.Json.JsonConvert.SerializeObject(new { data }));
                }
            }

            public void Order(string id)
            {
                // Both rows total 100 and no entry rows are written, so tests add entries
                // themselves when they need them.
                program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = id, OrderNo = "NO-" + id, CustomerId = store, UniqueId = "wx-c1", OrderState = 1, PaymentState = 1, ExpressState = 1, AcceptType = 1, TotalPrice = 100m, OrderCategory = 6, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
                program.Row("CyteVex_Order", new { OrderId = id, OrderNo = "NO-" + id, UserId = store, UniqueId = "wx-c1", OrderState = 1, PayMark = 0, EnabledMark = 1, DeleteMark = 0, TotalQuantity = 1, TotalSellPrice = 100.0, CreateDate = DateTime.Now });
            }
        }

        [Fact]
        public void StoreOrderListDoesNotAnswerSuccessWithOrdersLeftOut()
        {
            var other = new RunningProgramStore(program, "store-lost");
            other.Order("O-lost1");
            other.Order("O-lost2");
            // 一条明细没有商品快照（GoodsJson），这张定单转换出错
            program.Row("TJ_WisdomStore_ClientOrderEntryToc", new { OrderEntryId = "E-lost", OrderId = "O-lost1", GoodsId = "G1", Title = "足金手镯", Barcode = "B-lost", Quantity = 1, SellPrice = 100m });
            var list = other.Post("GetStoreOrderList", new { OrderSearch = new { }, Pagination = new { Page = 1, Rows = 10 } });
            // The list may report a failure or return both orders, but it must not answer success
            // with an order dropped.
            Assert.False(0 == (int)list["Code"] && list["Data"].Count() < 2, list.ToString());
        }

        [Fact]
        public void StoreOrderListSkipsADoneOrderOnlyForTheNewApps()
        {
            var other = new RunningProgramStore(program, "store-app2");
            // The order is done (OrderState 3, PaymentState 2), which decides how each app id
            // lists it.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "O-app2", OrderNo = "NO-O-app2", CustomerId = other.Store, UniqueId = "wx-c1", OrderState = 3, PaymentState = 2, ExpressState = 1, AcceptType = 1, TotalPrice = 100m, OrderCategory = 6, EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderEntryToc", new { OrderEntryId = "E-app2", OrderId = "O-app2", GoodsId = "G1", Title = "足金手镯", Barcode = "B-app2", Quantity = 1, SellPrice = 100m, GoodsJson = GoodsJson, StockJson = "{}" });
            var page = new { OrderSearch = new { }, Pagination = new { Page = 1, Rows = 10 } };
            foreach (string appId in new[] { "2", "3" })
            {
                // App ids 2 and 3 must still list the done order, while app id 22 below must leave
                // it out.
                Assert.Equal("O-app2", (string)other.Post("GetStoreOrderList", page, appId: appId)["Data"].Single()["OrderId"]);
            }
            Assert.Empty(other.Post("GetStoreOrderList", page, appId: "22")["Data"]);
        }

        [Fact]
        public void GetCartListTocAnswersTheStoredPictureAddress()
        {
            var other = new RunningProgramStore(program, "store-img");
            other.Goods("P-img", "BC-img", 10.2);
            program.Row("ERP_Product", new { ProductId = "P-img", ProductCode = "GN-P-img", ProductName = "足金手镯", ProductIntId = 1, CategoryItemId = "CI1", CategoryId = "C1", ClassificationId = "K1", GoldTypeName = "足金", ImageUrl = "p.png", GoldWeight = 10.2, InlayMark = 0, SortCode = 1, CreateDate = "2026-01-01 10:00:00" });
            string cartId = (string)other.Post("AddCartToc", new { Barcodes = new[] { "BC-img" }, GoodsList = new[] { new { ProductId = "P-img", Barcode = "BC-img", Quantity = 1 } } })["Data"].Single();
            // The cart id from AddCartToc finds the stored picture address, which must begin with
            // the configured aliossUrl setting.
            string stored = (string)program.Scalar("SELECT GoodsImg FROM TJ_WisdomStore_CartShop WHERE CartId = '" + cartId + "'");
            Assert.StartsWith(RunningProgram.Setting("aliossUrl"), stored);
            // GetCartListToc must answer the stored address unchanged, without adding a second
            // prefix.
            Assert.Equal(stored, (string)other.Post("GetCartListToc", new { CustomerEmployeeId = "MID-store-img" })["Data"].Single()["GoodsImg"]);
        }
    }
}
