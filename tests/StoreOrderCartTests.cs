/*
 * Drives the StoreOrder service end to end through the running program, covering cart pricing,
 * order placing, cart refills and coupon pre-settlement. Each test first calls Store to seed one
 * store's ERP product, stock pieces, gold price and add-price rows. It then posts operations with
 * that store's login token and checks both the JSON answers and the rows left in the database.
 * Tests chain calls in order: cart ids returned by AddCart or AddCartToc feed the later list,
 * order and settlement calls. Every test uses its own login name, so its customer id and rows stay
 * apart from the other tests on the shared program.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// StoreOrder (V1): priced goods into the carts, listed with their price, placed as an order.
    /// Its own program, since it seeds the price system (the StoreOrder class's order details rest on the store's own add-prices).
    /// </summary>
    public class StoreOrderCartTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// xUnit creates one RunningProgram per test class and shares it across all its tests, so
        /// rows written by one test stay visible to the others.
        /// </summary>
        private readonly RunningProgram program;

        public StoreOrderCartTests(RunningProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Every call goes to the StoreOrder service and carries the token from the login answer,
        /// which ties the call to that login's store.
        /// </summary>
        private JObject Post(string operation, object data, JObject login)
        {
            return program.Post("StoreOrder", operation, data, token: (string)login["Token"]);
        }

        /// <summary>
        /// Gold and Mechanism are the gold type and price mechanism ids. Store writes them onto the
        /// product, the stock summary and the price relation, so the relation lookup matches the
        /// product's pair.
        /// </summary>
        private const string Gold = "b001d938-7f4e-3ffa-46d2-2d8d69afa54f";
        private const string Mechanism = "CDF954E5-D8A8-5DA0-BDD2-747DD45940F4";

        /// <summary>
        /// A store with a 足金 ring style of the ERP (its stock pieces by barcode, cost 1000 each) priced by the store's work-fee add-price
        /// (no batch: the mall price is twice the cost).
        /// </summary>
        private JObject Store(string name, params string[] barcodes)
        {
            // The tests read rows back under customer id "C-" + name, so they rely on LogIn giving
            // the store that id.
            JObject login = program.LogIn(name);
            string customerId = (string)login["CustomerId"], productId = "P-" + name;
            program.Row("ERP_Product", new { ProductId = productId, ProductCode = "G-" + name, ProductName = "足金戒指", ProductIntId = 1, CategoryItemId = "CI1", CategoryId = "C1", ClassificationId = "K1", GoldTypeId = Gold, GoldTypeName = "足金", PriceMechanismId = Mechanism, ImageUrl = "p.png", GoldWeight = 3.5, WorkFee = 10.0, OtherFee = 0.0, InlayMark = 0, SortCode = 1, CreateDate = "2026-01-01 10:00:00" });
            // Nums equals the barcode count, so the stock summary agrees with the ERP_Stock rows
            // written below, one per barcode.
            program.Row("TJ_WisdomStore_ProductStock", new { ProductStockId = customerId + productId, CustomerId = customerId, ProductId = productId, CategoryId = "C1", CategoryItemId = "CI1", ClassificationId = "K1", GoldTypeId = Gold, PriceMechanismId = Mechanism, MainStoneMark = 2, Nums = barcodes.Length });
            foreach (var barcode in barcodes)
            {
                program.Row("ERP_Stock", new { StockId = "ST-" + barcode, ProductId = productId, GoodsNo = "G-" + name, Barcode = barcode, GoldWeight = 3.5, StockSize = "12", CostPrice = 1000.0, Nums = 1, WorkFee = 10.0 });
            }
            // The relation maps the product's gold type and mechanism pair to add-price PA-RING
            // and names BaseAU as its gold price parameter. BaseAU is the gold name of the
            // ERP_GoldPrice row written next.
            program.Row("TJ_WisdomStore_ProductPriceRelation", new { ProductPriceRelationId = "R1", GoldTypeId = Gold, PriceMechanismId = Mechanism, PriceAddId = "PA-RING", ClassificationId = "K1", EnabledMark = 1, ParameterA = "BaseAU" });
            program.Row("ERP_GoldPrice", new { GoldName = "BaseAU", Title = "足金料价", Price = 600.0, UpTime = "2026-01-01 09:00:00" });
            // This store's own add-price for PA-RING is what the store's prices rest on. Without
            // it the cart lines would not carry the prices the tests expect.
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "CAP-" + name, CustomerId = customerId, PriceAddId = "PA-RING", AddPriceCategory = 2, WorkFeeCategory = 2, AddPriceModel = 2, CategoryId = 3, PriceAddName = "戒指加价", SortCode = 1, CustomMark = 1 });
            return login;
        }

        private string AddCart(JObject login, string productId, string barcode)
        {
            // Adds one piece as a single-entry GoodsList. The answer's Data is the list of new
            // cart ids, so one good yields exactly one id.
            var res = Post("AddCart", new { GoodsList = new[] { new { ProductId = productId, Barcode = barcode, Quantity = 1 } } }, login);
            // The whole answer becomes the failure message, so a refusal shows its Msg in the test
            // output.
            Assert.True(0 == (int)res["Code"], res.ToString());
            return (string)res["Data"].Single();
        }

        [Fact]
        public void AddCartPricesTheStockPieceAndTheCartListsIt()
        {
            // Store seeds two pieces, but only CA1 goes into the cart. Single() on the list then
            // proves the second piece was not added.
            JObject login = Store("soc-cart", "CA1", "CA2");
            string cartId = AddCart(login, "P-soc-cart", "CA1");
            var line = Post("GetCartList", new { }, login)["Data"].Single();
            // CostPrice 1000 comes from the ERP_Stock row and SellPrice 2000 is twice that cost.
            // GoldPrice 600 is the BaseAU price reached through the relation's ParameterA.
            Assert.Equal((cartId, "CA1", 1000.0, 2000.0, 600.0), ((string)line["CartId"], (string)line["Barcode"], (double)line["CostPrice"], (double)line["SellPrice"], (double)line["GoldPrice"]));
            // Checks that the computed sell price is also stored on the CyteVex_OrderCart row, not
            // only answered by the list.
            Assert.Equal(2000.0, Convert.ToDouble(program.Scalar("SELECT SellPrice FROM CyteVex_OrderCart WHERE CartId = '" + cartId + "'")));
        }

        [Fact]
        public void AddOrderAndAddOrderV1PlaceTheSelectedCartsAsErpOrders()
        {
            JObject login = Store("soc-ord", "OA1", "OA2", "OA3");
            // Three carts are created so that one remains after AddOrder, and AddOrderV1 can then
            // place it.
            string first = AddCart(login, "P-soc-ord", "OA1"), second = AddCart(login, "P-soc-ord", "OA2"), third = AddCart(login, "P-soc-ord", "OA3");
            var order = Post("AddOrder", new { CartIds = new[] { first, second }, Accept = new { AcceptName = "张三", AcceptMobile = "13700000000" } }, login);
            Assert.True(0 == (int)order["Code"], order.ToString());
            string orderId = (string)order["Data"]["Success"]["OrderId"];
            // Two carts at 2000 each give an order total of 4000.
            Assert.Equal(4000.0, Convert.ToDouble(program.Scalar("SELECT TotalSellPrice FROM CyteVex_Order WHERE OrderId = '" + orderId + "'")));
            // The placed carts leave the cart list and only the third, unselected cart remains.
            Assert.Equal(new[] { third }, Post("GetCartList", new { }, login)["Data"].Select(t => (string)t["CartId"]));

            var v1 = Post("AddOrderV1", new { CartIds = new[] { third } }, login);
            Assert.True(0 == (int)v1["Code"], v1.ToString());
            // The store now has orders worth 4000 + 2000 = 6000. The query filters on UserId
            // "C-soc-ord", which is the customer id LogIn gave this store.
            Assert.Equal(6000.0, Convert.ToDouble(program.Scalar("SELECT SUM(TotalSellPrice) FROM CyteVex_Order WHERE UserId = 'C-soc-ord'")));
            var entry = Post("GetOrderEntryToc", new { OrderId = orderId }, login);
            Assert.True(entry["Data"].HasValues, entry.ToString());
            // The first order's entries are the two pieces that were in its selected carts. They
            // are sorted because entry order is not fixed.
            Assert.Equal(new[] { "OA1", "OA2" }, entry["Data"]["OrderEntry"].Select(t => (string)t["Barcode"]).OrderBy(t => t));
            Assert.Empty(Post("GetCartList", new { }, login)["Data"]);
        }

        [Fact]
        public void AddCartTocKeepsTheStockPieceInTheStoresCartAndTheListPricesIt()
        {
            JObject login = Store("soc-toc", "TA1", "TA2");
            // AddCartToc takes both a Barcodes list and a GoodsList. The piece is kept in
            // TJ_WisdomStore_CartShop rather than the ERP cart table.
            var add = Post("AddCartToc", new { Barcodes = new[] { "TA1" }, GoodsList = new[] { new { ProductId = "P-soc-toc", Barcode = "TA1", Quantity = 1 } } }, login);
            Assert.Equal("添加成功！", (string)add["Msg"]);
            string cartId = (string)add["Data"].Single();
            Assert.Equal(1, program.Count("SELECT COUNT(*) FROM TJ_WisdomStore_CartShop WHERE CartId = '" + cartId + "' AND Barcode = 'TA1'"));
            // GetCartListToc filters by CustomerEmployeeId. The test passes "MID-" + name, the id
            // it expects for this login's device.
            var line = Post("GetCartListToc", new { CustomerEmployeeId = "MID-soc-toc" }, login)["Data"].Single();
            // 3.5 g × (金价 600 + 工费 10)
            Assert.Equal((cartId, "TA1", 3.5, 2135.0, 6405.0), ((string)line["CartId"], (string)line["Barcode"], (double)line["GoldWeight"], (double)line["CostPrice"], (double)line["SellPrice"]));
            // SellPrice 6405 is three times the cost 2135. A second add of the same barcode is
            // refused with a duplicate message.
            Assert.Equal("不能重复添加", (string)Post("AddCartToc", new { Barcodes = new[] { "TA1" }, GoodsList = new[] { new { ProductId = "P-soc-toc", Barcode = "TA1", Quantity = 1 } } }, login)["Msg"]);
            // Without CustomerEmployeeId, the list answers a refusal message instead of data.
            Assert.Equal("设备&账号标识不能为空！", (string)Post("GetCartListToc", new { }, login)["Msg"]);
        }

        [Fact]
        public void AddCartAgainPutsACancelledOrdersPiecesBackInTheCart()
        {
            JObject login = Store("soc-again", "AG1", "AG2");
            // The mall order is cancelled (OrderState 4, EnabledMark 0), and AddCartAgain refills
            // only orders in that state. Compare the "live order" refusal in
            // CartAddingRefusesEmptyGoodsAndUnknownOrders.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = "m-again", OrderNo = "NO-again", CustomerId = "C-soc-again", OrderState = 4, PaymentState = 1, EnabledMark = 0, DeleteMark = 0, CreateDate = DateTime.Now });
            // Only AG2 is an entry of the order, so only AG2 goes back into the cart, at the
            // entry's SellPrice of 2000.
            program.Row("TJ_WisdomStore_ClientOrderEntryToc", new { OrderEntryId = "me-again", OrderId = "m-again", GoodsId = "P-soc-again", GoodsNo = "G-soc-again", Title = "足金戒指", Barcode = "AG2", Quantity = 1, SellPrice = 2000.0 });
            Assert.Equal("添加成功！", (string)Post("AddCartAgain", new { OrderId = "m-again" }, login)["Msg"]);
            var line = Post("GetCartList", new { }, login)["Data"].Single();
            Assert.Equal(("AG2", 2000.0), ((string)line["Barcode"], (double)line["SellPrice"]));
            // A second refill of the same order is refused, because its piece is already in the
            // cart.
            Assert.Equal("已存在，请勿重复添加!", (string)Post("AddCartAgain", new { OrderId = "m-again" }, login)["Msg"]);
        }

        [Fact]
        public void PreSettlementDiscountSettlesTheConsumersSelectedCarts()
        {
            JObject login = Store("soc-pre", "PR1");
            // The consumer row links OpenId "wx-pre" to this store's customer, so UniqueId
            // "wx-pre" in the following calls finds this consumer.
            program.Row("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "CM-pre", CustomerId = "C-soc-pre", OpenId = "wx-pre", RealName = "李四", Mobile = "13900000000", ConsumerIntId = 0, ConsumerCode = "C-pre", CreateDate = DateTime.Now });
            // Adding with UniqueId puts the cart under the consumer. PreSettlementDiscount only
            // settles carts that belong to the consumer named by UniqueId.
            string cartId = (string)Post("AddCart", new { UniqueId = "wx-pre", GoodsList = new[] { new { ProductId = "P-soc-pre", Barcode = "PR1", Quantity = 1 } } }, login)["Data"].Single();
            // "CP-none" matches no coupon row, so the settlement has no coupons to weigh.
            var pre = Post("PreSettlementDiscount", new { UniqueId = "wx-pre", CartIds = new[] { cartId }, CouponIds = new[] { "CP-none" } }, login);
            Assert.Equal("获取成功!", (string)pre["Msg"]);
            // 顾客没有可用的券：不抵扣
            Assert.Equal(0m, (decimal)pre["Data"]["DefaultAmount"]);
            Assert.Empty(pre["Data"]["CouponDiscountList"]);
            // 别的顾客的购物车里没有这件商品
            Assert.False(Post("PreSettlementDiscount", new { UniqueId = "wx-other", CartIds = new[] { cartId } }, login)["Data"].HasValues);
            // 顾客的券：满500减50、九折（按件价2000：200），另一加价品类的券不适用；不叠加时默认选中抵扣最多的券
            program.Row("TalberenZJ_CommonV2PriceAdd", new { BuyCategoryId = "PA-RING", BuyCategoryName = "足金", CategoryId = 1, SortCode = 1, EnabledMark = 1 });
            // Type 2 with 50 and type 3 with 10 both apply to PA-RING. The third coupon names
            // PA-OTHER, so it drops out of the list below.
            string[] coupons = { Coupon(login, "pre-off", 2, 50m, "PA-RING"), Coupon(login, "pre-rate", 3, 10m, "PA-RING"), Coupon(login, "pre-silver", 2, 80m, "PA-OTHER") };
            var data = Post("PreSettlementDiscount", new { UniqueId = "wx-pre", CartIds = new[] { cartId }, CouponIds = coupons }, login)["Data"];
            // The rate coupon gives 2000 × 10% = 200, which beats the 50 off. So 200 is the
            // default amount.
            Assert.Equal(200m, (decimal)data["DefaultAmount"]);
            // The list runs from the largest discount down. IsCheck is 1 only on the default
            // coupon.
            Assert.Equal(new[] { ("CP-pre-rate", 200m, 1), ("CP-pre-off", 50m, 0) }, data["CouponDiscountList"].Select(c => ((string)c["CouponId"], (decimal)c["Amount"], (int)c["IsCheck"])));
            // The name checked is the second entry's, which is the 50-off coupon.
            Assert.Equal("满500可全额抵扣", (string)data["CouponDiscountList"][1]["CouponName"]);
        }

        /// <summary>
        /// 顾客 CM-pre 的一张券（全部会员可用，限某加价品类、品类 C1，满500可用），券号 CP-{id}
        /// </summary>
        private string Coupon(JObject login, string id, int discountType, decimal amount, string priceAddIds)
        {
            // Each coupon config belongs to this store, needs a minimum of 500 (met by the 2000
            // piece), cannot be stacked and is limited to product category C1. The product Store
            // writes also has category C1.
            program.Row("TJ_WisdomStore_CouponConfig", new { CouponConfigId = "CC-" + id, CustomerId = (string)login["CustomerId"], ConditionValue = "1", DiscountType = discountType, Amount = amount, ConditionMinAmount = 500m, Stackable = 0, DateMark = 2, ValidDay = 30, EnabledMark = 1, ConsumerTags = "[{\"Type\":1,\"Tags\":[{\"Id\":\"02FFA261-A121-46CF-BB92-550FB3FF2FED\"}]},{\"Type\":2,\"Tags\":[]}]", PriceAddIds = priceAddIds, ProductCategoryIds = "C1" });
            // The coupon is issued to consumer CM-pre, is unused and expires in 30 days. The
            // returned "CP-" + id is the id the tests send in CouponIds.
            program.Row("TJ_WisdomStore_Coupon", new { CouponId = "CP-" + id, CouponConfigId = "CC-" + id, ConsumerMainId = "CM-pre", CouponNo = "NO-" + id, DiscountType = discountType, Amount = amount, UseMark = 0, EnabledMark = 1, DeleteMark = 0, ExpirationDate = DateTime.Now.AddDays(30), CreateDate = DateTime.Now });
            return "CP-" + id;
        }

        [Fact]
        public void GetCartListTocAnswersTheStoredPictureAddress()
        {
            JObject login = Store("soc-img", "IM1");
            string cartId = (string)Post("AddCartToc", new { Barcodes = new[] { "IM1" }, GoodsList = new[] { new { ProductId = "P-soc-img", Barcode = "IM1", Quantity = 1 } } }, login)["Data"].Single();
            // Reads back the image address that AddCartToc stored for the line.
            string stored = (string)program.Scalar("SELECT GoodsImg FROM TJ_WisdomStore_CartShop WHERE CartId = '" + cartId + "'");
            // The stored address starts with the program's aliossUrl setting.
            Assert.StartsWith(RunningProgram.Setting("aliossUrl"), stored);
            // The list answers the stored address unchanged.
            Assert.Equal(stored, (string)Post("GetCartListToc", new { CustomerEmployeeId = "MID-soc-img" }, login)["Data"].Single()["GoodsImg"]);
        }
    }
}
