/*
 * Runs the CustomerAdmin service end to end through the RunningProgram fixture. Each test seeds
 * rows straight into tables with program.Row, calls an operation through Post, and checks the JSON
 * reply's Data or Msg. xUnit builds a new instance of this class for each test, so the
 * constructor's seeding runs before every test: admin A1's login, stores S1 and S2, two members,
 * one clerk linked to member C1, and an ERP gold price. Tests that need exact counts mostly seed
 * their own store ids (S3 to S9) and order ids, so their numbers cover only their own rows.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The CustomerAdmin's operations (the organisation's admin: login, stores, orders, members and their statistics),
    /// through the running program. Admin A1 runs stores S1 and S2.
    /// </summary>
    public class CustomerAdminTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// IClassFixture gives every test of this class the same RunningProgram instance, while the
        /// fields below are rebuilt per test.
        /// </summary>
        private readonly RunningProgram program;
        /// <summary>
        /// The login reply of the default admin; AdminLogsInWithItsPasswordOnly reads its Token and
        /// CustomerAdminMainId directly.
        /// </summary>
        private readonly JObject admin;
        /// <summary>
        /// The token Post sends when a test passes none of its own.
        /// </summary>
        private readonly string token;

        public CustomerAdminTests(RunningProgram program)
        {
            this.program = program;
            // AdminLogIn with no arguments yields admin A1, which is the id the login test
            // asserts.
            admin = program.AdminLogIn();
            token = (string)admin["Token"];
            // Both stores take Store's default admin id A1, which is how GetAccountList and
            // GetStatisticConsumerList find them as A1's stores.
            Store("S1", "S0001", "一号店");
            Store("S2", "S0002", "二号店");
            // C1 and C2 both belong to S1, so the consumer tests expect S1's member count to be 2.
            program.Row("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "C1", CustomerId = "S1", OpenId = "wx-c1", RealName = "张三", Mobile = "13800000001", ConsumerCode = "C-1", ConsumerIntId = 1, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "C2", CustomerId = "S1", OpenId = "wx-c2", RealName = "李四", Mobile = "13900000002", ConsumerCode = "C-2", ConsumerIntId = 2, CreateDate = DateTime.Now });
            // Clerk K1 of S1. Its RealName comes back as Contact on orders and its NickName as
            // ClerkNickname on member detail.
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = "K1", CustomerId = "S1", WechatId = "wx-clerk", EnCode = "E1", RealName = "王顾问", NickName = "小王", Mobile = "13700000000", EnabledMark = 1, CreateDate = DateTime.Now });
            // Only C1 is linked to K1, so only C1's orders are expected to carry the clerk.
            program.Row("TJ_WisdomStore_CustomerClerkConsumerLink", new { CustomerClerkConsumerLinkId = "L1", CustomerId = "S1", CustomerClerkId = "K1", ConsumerId = "C1", OriginalId = "K1" });
            // ERP 的料价：订单详情按料价计算
            program.Row("ERP_GoldPrice", new { GoldName = "BaseAU", Title = "足金料价", Price = 500.5m, UpTime = DateTime.Now });
        }

        /// <summary>
        /// Inserts one enabled store row. Unless another admin id is given, as S4, S5 and S7 are,
        /// the store counts among A1's stores.
        /// </summary>
        private void Store(string id, string enCode, string name, string adminId = "A1")
        {
            program.Row("TJ_WisdomStore_ClientCustomerMain", new { CustomerId = id, EnCode = enCode, UserName = name, CustomerAdminMainId = adminId, EnabledMark = 1, CreateDate = DateTime.Now });
        }

        /// <summary>
        /// A mall order: state 1 = awaiting confirmation, payment 3 = paid, acceptType 1 = by mail, 2 = pick-up.
        /// </summary>
        /// <summary>
        /// 订单明细保存的商品快照（第一版的订单转换从中读商品）
        /// </summary>
        private const string GoodsJson = "{\"ProductId\":\"G1\",\"Title\":\"足金手镯\"}";

        /// <summary>
        /// Seeds one mall order in three tables: the order head, a single entry line, and the ERP
        /// order row that EditOrder works through. uniqueId ties the order to a member's OpenId,
        /// and the default wx-c1 is C1's. created lets a test back-date an order, as the submit
        /// test does.
        /// </summary>
        private void MallOrder(string id, string customerId, int orderState, int paymentState, int acceptType, decimal total, string uniqueId = "wx-c1", DateTime? created = null)
        {
            // The state codes are stored exactly as passed, so each test picks them to land inside
            // or outside the count it checks. OrderCategory is always 6.
            program.Row("TJ_WisdomStore_ClientOrderToc", new { OrderId = id, OrderNo = "NO-" + id, CustomerId = customerId, UniqueId = uniqueId, NickName = "顾客", OrderState = orderState, PaymentState = paymentState, AcceptType = acceptType, TotalPrice = total, OrderCategory = 6, EnabledMark = 1, CreateDate = created ?? DateTime.Now });
            // Entry and barcode ids derive from the order id, e.g. T-e1 gives E-T-e1 and B-T-e1,
            // so orders never share an entry. Both prices equal total.
            program.Row("TJ_WisdomStore_ClientOrderEntryToc", new { OrderEntryId = "E-" + id, OrderId = id, GoodsId = "G1", Title = "足金手镯", Barcode = "B-" + id, Quantity = 1, GoldWeight = 10.5m, SellPrice = total, CostPrice = total, GoodsJson = GoodsJson, StockJson = "{}" });
            // 商城订单也在 ERP 的订单里（EditOrder 经 ERP 订单接口改单）
            program.Row("CyteVex_Order", new { OrderId = id, OrderNo = "NO-" + id, UserId = customerId, UniqueId = uniqueId, OrderState = orderState, PayMark = 0, EnabledMark = 1, DeleteMark = 0, TotalSellPrice = total });
        }

        /// <summary>
        /// A null with falls back to A1's token. An empty string is not null, so it is sent as an
        /// empty token, which the CheckIsAdmin test relies on.
        /// </summary>
        private JObject Post(string operation, object data = null, string with = null)
        {
            return program.Post("CustomerAdmin", operation, data, token: with ?? token);
        }

        #region 登录与账号
        [Fact]
        public void AdminLogsInWithItsPasswordOnly()
        {
            Assert.False(string.IsNullOrEmpty((string)admin["Token"]));
            Assert.Equal("A1", (string)admin["CustomerAdminMainId"]);
            // Login calls pass the token "none", so the result depends only on the name and
            // password in the body.
            Assert.Equal("账号密码不正确！", (string)Post("CustomerAdminLogin", new { LoginName = "admin001", LoginPassword = "wrong" }, "none")["Msg"]);
            // Admin A-off gets the right password, stored through StoreSeed.AdminPassword with
            // pass key pk, but EnabledMark 0. The next call therefore must be rejected for being
            // disabled, not for a wrong password.
            program.Row("TJ_WisdomStore_CustomerAdminMain", new { CustomerAdminMainId = "A-off", CustomerId = "S-off", LoginName = "off001", LoginPassword = StoreSeed.AdminPassword("123456", "pk"), PassKey = "pk", EnabledMark = 0 });
            Assert.Equal("账号已禁用！", (string)Post("CustomerAdminLogin", new { LoginName = "off001", LoginPassword = "123456" }, "none")["Msg"]);
        }

        [Fact]
        public void DiamondMemberCheckAnswersTheLoggedInAccountFromTheErp()
        {
            // Seeds the PLUS row for store S1, code S0001, with PlusMark 2.
            program.Row("ZBS_Common_AccountPLUSInfo", new { CustomerId = "S1", Encode = "S0001", LicenseCheckMark = 2, PlusTestMark = 1, PlusMark = 2 });
            // Looks up by EnCode alone and expects the store's CustomerId back with it.
            var res = Post("ZjPlusLogin", new { EnCode = "S0001" })["Data"];
            Assert.Equal("S1", (string)res["CustomerId"]);
            Assert.Equal("S0001", (string)res["EnCode"]);
            Assert.Equal(2, (int)res["PlusMark"]);
            // An empty body leaves both id and code empty, which gives the validation message.
            Assert.Equal("用户ID或者编码不能全为空。", (string)Post("ZjPlusLogin", new { })["Msg"]);
        }

        [Fact]
        public void ChangedPasswordLogsInAndTheOldOneNoLonger()
        {
            // A separate admin A2 is used so the password change cannot break A1's login in other
            // tests. The steps below assume AdminLogIn gives it password 123456.
            var second = program.AdminLogIn("A2", "admin002", "S8");
            string secondToken = (string)second["Token"];
            // A wrong old password must fail before the correct change on the next line. After
            // that change, the new password logs in and the old one is refused.
            Assert.Equal("旧密码不正确！", (string)Post("EditPassword", new { OriginalPassword = "bad", NewPassword = "654321" }, secondToken)["Msg"]);
            Assert.Equal("密码修改成功！", (string)Post("EditPassword", new { OriginalPassword = "123456", NewPassword = "654321" }, secondToken)["Msg"]);
            Assert.Equal("登陆成功", (string)Post("CustomerAdminLogin", new { LoginName = "admin002", LoginPassword = "654321" }, "none")["Msg"]);
            Assert.Equal("账号密码不正确！", (string)Post("CustomerAdminLogin", new { LoginName = "admin002", LoginPassword = "123456" }, "none")["Msg"]);
        }

        [Fact]
        public void StoreAccountIsReadByItsId()
        {
            // The store's EnCode comes back under the name CustomerEnCode.
            var store = Post("GetAccountInfo", new { CustomerId = "S2" })["Data"];
            Assert.Equal("S0002", (string)store["CustomerEnCode"]);
            Assert.Equal("二号店", (string)store["UserName"]);
        }

        [Fact]
        public void ChangedStoreDetailsAreReadBack()
        {
            Store("S3", "S0003", "三号店");
            string own = (string)program.AdminLogIn()["Token"];
            // Updates S3's contact fields, then reads them back through GetAccountInfo.
            Assert.Equal("修改成功", (string)Post("ChangeCustomerParam", new { CustomerId = "S3", RealName = "店长老赵", Mobile = "13300000003" }, own)["Msg"]);
            var store = Post("GetAccountInfo", new { CustomerId = "S3" })["Data"];
            Assert.Equal("店长老赵", (string)store["RealName"]);
            // An unknown store id is refused with a message rather than inserted.
            Assert.Equal("查无数据，无法修改", (string)Post("ChangeCustomerParam", new { CustomerId = "S-none" })["Msg"]);
        }

        [Fact]
        public void AdminListsItsStoresWithTheirOrders()
        {
            // S4 belongs to A4, so A1's list must not contain it.
            Store("S4", "S0004", "四号店", "A4");
            // A paid order awaiting confirmation on S2. The check on ConfirmOrderCnt is "at least
            // 1" rather than an exact count.
            MallOrder("T-list", "S2", 1, 3, 1, 1000m);
            var stores = Post("GetAccountList", new { })["Data"].ToList();
            Assert.Contains("S0002", stores.Select(t => (string)t["CustomerEnCode"]));
            Assert.DoesNotContain("S0004", stores.Select(t => (string)t["CustomerEnCode"]));
            Assert.True((int)stores.First(t => (string)t["CustomerId"] == "S2")["ConfirmOrderCnt"] >= 1);
        }

        [Fact]
        public void StatisticsSumTheStoresPaidOrders()
        {
            // Store S5 and admin A5 are used only here, so the totals below come from the three
            // orders that follow.
            Store("S5", "S0005", "五号店", "A5");
            program.Row("TJ_WisdomStore_CustomerAdminMain", new { CustomerAdminMainId = "A5", CustomerId = "S5", LoginName = "admin005", LoginPassword = StoreSeed.AdminPassword("123456", "pk5"), PassKey = "pk5", EnabledMark = 1 });
            MallOrder("T-s1", "S5", 1, 3, 1, 300m, "wx-x1");
            MallOrder("T-s2", "S5", 3, 3, 2, 700m, "wx-x2");
            // Worked numbers: T-s1 (state 1, paid, 300) and T-s2 (state 3, paid, 700) count. T-s3
            // is unpaid (payment 1), so it is left out. That gives 2 orders, 300 + 700 = 1000, and
            // 2 members (wx-x1, wx-x2). Only T-s1 is both awaiting confirmation and paid, so
            // ConfirmOrderCnt is 1.
            MallOrder("T-s3", "S5", 1, 1, 1, 900m, "wx-x3");
            var stat = Post("GetCustomerStatisticalModel", new { CustomerAdminMainId = "A5" })["Data"];
            Assert.Equal(2, (int)stat["CumulativeOrdersCnt"]);
            Assert.Equal(1, (int)stat["ConfirmOrderCnt"]);
            Assert.Equal(2, (int)stat["CumulativeConsumersCnt"]);
            Assert.Equal(1000m, (decimal)stat["CumulativeOrderAmount"]);
        }

        [Fact]
        public void OnlyAnEnabledAdminIsAdmin()
        {
            Assert.True((bool)Post("CheckIsAdmin")["Data"]);
            // An empty token must be refused outright rather than read as a non-admin.
            Assert.Equal("Token不存在!", (string)Post("CheckIsAdmin", null, "")["Msg"]);
        }

        [Fact]
        public void VirtualLoginKeyIsWrittenForTheStore()
        {
            // A virtual login for S1 is expected to report its admin A1 and a non-empty LoginKey.
            var res = Post("GetVirtualLoginModel", new { CustomerId = "S1" })["Data"];
            Assert.Equal("A1", (string)res["CustomerAdminMainId"]);
            Assert.False(string.IsNullOrEmpty((string)res["LoginKey"]));
            Assert.Equal("账号ID不能为空！", (string)Post("GetVirtualLoginModel", new { })["Msg"]);
        }

        [Fact]
        public void CacheWriteReadsBackTheSameValueFromBothCaches()
        {
            // Data is expected to be two equal halves of 36 characters each: the value written,
            // read back from each cache in turn.
            string data = (string)Post("GetVirtualLoginModelWrite", new { })["Data"];
            Assert.Equal(72, data.Length);
            Assert.Equal(data.Substring(0, 36), data.Substring(36));
        }

        [Fact]
        public void AdminTokenIsIssuedForAKnownAdminOnly()
        {
            // A token issued by GetAdminToken must itself pass CheckIsAdmin, even though the
            // request was sent with "none".
            string newToken = (string)Post("GetAdminToken", new { CustomerAdminMainId = "A1" }, "none")["Data"]["Token"];
            Assert.True((bool)Post("CheckIsAdmin", null, newToken)["Data"]);
            // A missing admin id and an unknown admin id give different messages.
            Assert.Equal("管理员账号ID异常！", (string)Post("GetAdminToken", new { }, "none")["Msg"]);
            Assert.Equal("账号不为超级管理员！", (string)Post("GetAdminToken", new { CustomerAdminMainId = "A-none" }, "none")["Msg"]);
        }
        #endregion

        #region 订单
        [Fact]
        public void PendingOrdersAreCountedByKind()
        {
            Store("S6", "S0006", "六号店");
            // Worked counts for S6: T-p1 (state 1, mail) gives MailOrderCnt 1. T-p2 and T-p3
            // (state 1, pick-up) give SelfPickupOrderCnt 2. T-p4 has state 2, so it is in neither
            // count.
            MallOrder("T-p1", "S6", 1, 3, 1, 100m);
            MallOrder("T-p2", "S6", 1, 3, 2, 100m);
            MallOrder("T-p3", "S6", 1, 3, 2, 100m);
            MallOrder("T-p4", "S6", 2, 3, 2, 100m);
            var stat = Post("GetPendingStatisticalModel", new { CustomerId = "S6" })["Data"];
            Assert.Equal(1, (int)stat["MailOrderCnt"]);
            Assert.Equal(2, (int)stat["SelfPickupOrderCnt"]);
            // A body without CustomerId is refused as an invalid account.
            Assert.Equal("账号无效！", (string)Post("GetPendingStatisticalModel", new { })["Msg"]);
        }

        [Fact]
        public void OrderStatisticsListTheAdminsStores()
        {
            Store("S7", "S0007", "七号店", "A7");
            // Admin A7 owns only S7, so Single must find exactly that store.
            program.Row("TJ_WisdomStore_CustomerAdminMain", new { CustomerAdminMainId = "A7", CustomerId = "S7", LoginName = "admin007", LoginPassword = "x", PassKey = "x", EnabledMark = 1 });
            MallOrder("T-o1", "S7", 1, 3, 1, 100m, "wx-o1");
            // Both orders are paid, one in state 1 and one in state 3, and both count toward
            // CumulativeOrdersCnt 2.
            MallOrder("T-o2", "S7", 3, 3, 1, 100m, "wx-o2");
            var store = Post("GetStatisticOrderList", new { CustomerAdminMainId = "A7", OrderSearch = new { } })["Data"].Single();
            Assert.Equal("S7", (string)store["CustomerId"]);
            Assert.Equal(2, (int)store["CumulativeOrdersCnt"]);
        }

        [Fact]
        public void StoreOrdersAreListedWithTheirMembers()
        {
            // A store order lives in ClientOrder, not in the mall tables MallOrder fills. It is
            // found by searching its order number.
            program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = "SO1", OrderNo = "SNO-1", CustomerId = "S1", ConsumerMainId = "C1", OrderState = 1, PaymentState = 3, AcceptType = 1, TotalPrice = 888m, EnabledMark = 1, CreateDate = DateTime.Now });
            program.Row("TJ_WisdomStore_ClientOrderEntry", new { OrderEntryId = "SE1", OrderId = "SO1", GoodsId = "G1", Title = "足金吊坠", Quantity = 1, GoodsJson = GoodsJson });
            var order = Post("GetOrderList", new { CustomerId = "S1", OrderSearch = new { SearchString = "SNO-1" } })["Data"].Single();
            Assert.Equal(888m, (decimal)order["TotalPrice"]);
            Assert.Equal("足金吊坠", (string)order["OrderEntry"].Single()["Title"]);
            // Leaving out OrderSearch is refused rather than treated as "no filter".
            Assert.Equal("搜索不能为null！", (string)Post("GetOrderList", new { CustomerId = "S1" })["Msg"]);
        }

        [Fact]
        public void OrdersCarryTheirMemberAndClerk()
        {
            // 张三（C1，顾问王顾问）的两个门店订单与一个商城订单
            foreach (var id in new[] { "SO-k1", "SO-k2" })
                program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = id, OrderNo = "KNO-" + id, CustomerId = "S1", ConsumerMainId = "C1", OrderState = 1, TotalPrice = 1m, EnabledMark = 1, CreateDate = DateTime.Now });
            // This mall order uses the default uniqueId wx-c1, so it resolves to member C1.
            MallOrder("T-k1", "S1", 1, 3, 1, 1m);
            // The search text KNO- matches only the two store orders, and each is expected to
            // carry K1's name as Contact.
            var orders = Post("GetOrderList", new { CustomerId = "S1", OrderSearch = new { SearchString = "KNO-" } })["Data"];
            Assert.Equal(new[] { "王顾问", "王顾问" }, orders.Select(t => (string)t["ClerkConsumerModel"]["Contact"]).ToArray());
            // The mall order has no ConsumerMainId; its member and clerk are expected through the
            // OpenId wx-c1.
            var entry = Post("GetMallOrderEntry", new { CustomerId = "S1", OrderId = "T-k1" })["Data"];
            Assert.Equal("张三", (string)entry["ClerkConsumerModel"]["RealName"]);
            Assert.Equal("王顾问", (string)entry["ClerkConsumerModel"]["Contact"]);
        }

        [Fact]
        public void MallOrdersOfAStoreAreListed()
        {
            Store("S9", "S0009", "九号店");
            MallOrder("T-m1", "S9", 1, 3, 1, 520m);
            // An empty OrderSearch object lists all of S9's mall orders, and S9 has exactly one.
            var order = Post("GetMallOrderList", new { CustomerId = "S9", OrderSearch = new { } })["Data"].Single();
            Assert.Equal("NO-T-m1", (string)order["OrderNo"]);
            Assert.Equal(520m, (decimal)order["TotalPrice"]);
            Assert.Equal("足金手镯", (string)order["OrderEntry"].Single()["Title"]);
            // This mall list names the missing OrderSearch parameter in its message, unlike
            // GetOrderList.
            Assert.Equal("参数OrderSearch不能为null！", (string)Post("GetMallOrderList", new { CustomerId = "S9" })["Msg"]);
        }

        [Fact]
        public void MallOrderEntryShowsStateAndGoods()
        {
            MallOrder("T-e1", "S1", 1, 3, 1, 1314m);
            var entry = Post("GetMallOrderEntry", new { CustomerId = "S1", OrderId = "T-e1" })["Data"];
            Assert.Equal(3, (int)entry["PaymentState"]);
            Assert.Equal("足金手镯", (string)entry["OrderEntry"].Single()["Title"]);
            // An unknown order id gives a message instead of empty Data.
            Assert.Equal("没有找到您的定单！", (string)Post("GetMallOrderEntry", new { CustomerId = "S1", OrderId = "T-none" })["Msg"]);
        }

        [Fact]
        public void EditedOrderIsPaidAndAConfirmedOneIsLeftAlone()
        {
            // T-ed1 awaits confirmation and is unpaid. T-ed2 is already in state 2.
            MallOrder("T-ed1", "S1", 1, 1, 1, 99m);
            MallOrder("T-ed2", "S1", 2, 3, 1, 99m);
            Assert.Equal("修改成功", (string)Post("EditOrder", new { CustomerId = "S1", OrderId = "T-ed1", PayMark = 1, PaymentNo = "P-1" })["Msg"]);
            // After EditOrder with PayMark 1, the mall entry reads PaymentState 3, the paid code.
            Assert.Equal(3, (int)Post("GetMallOrderEntry", new { CustomerId = "S1", OrderId = "T-ed1" })["Data"]["PaymentState"]);
            // An order past state 1 is refused as already confirmed.
            Assert.Equal("平台微订单已确认！", (string)Post("EditOrder", new { CustomerId = "S1", OrderId = "T-ed2", PayMark = 1 })["Msg"]);
        }

        [Fact]
        public void TransferredMallOrderBecomesAStoreOrder()
        {
            MallOrder("T-tr1", "S1", 1, 3, 2, 2000m);
            // ERP 已把商城订单转成的门店订单（OrderId 由 ERP 给出），转单把商城订单的顾客、单号记到它上面
            program.Row("TJ_WisdomStore_ClientOrder", new { OrderId = "SO-tr1", OrderNo = "B-T-tr1", CustomerId = "S1", OrderState = 1, AcceptType = 2, TotalPrice = 2000m, EnabledMark = 1, CreateDate = DateTime.Now });
            Assert.Equal("操作成功！", (string)Post("ApiTransferOrder", new { CustomerId = "S1", ShopOrderId = "T-tr1", OrderId = "SO-tr1" })["Msg"]);
            // After the transfer, the mall order reads OrderState 2.
            Assert.Equal(2, (int)Post("GetMallOrderEntry", new { CustomerId = "S1", OrderId = "T-tr1" })["Data"]["OrderState"]);
            var order = Post("GetOrderList", new { CustomerId = "S1", OrderSearch = new { SearchString = "B-T-tr1" } })["Data"].Single();
            Assert.Equal(2000m, (decimal)order["TotalPrice"]);
            Assert.Equal("张三", (string)program.Scalar("SELECT ConsumerMainName FROM TJ_WisdomStore_ClientOrder WHERE OrderId = 'SO-tr1'"));
            // Leaving out ShopOrderId is refused before any lookup.
            Assert.Equal("商城订单Id不能为空！", (string)Post("ApiTransferOrder", new { CustomerId = "S1" })["Msg"]);
        }

        [Fact]
        public void OnlyFreshUnpaidPickUpOrdersCanBeSubmitted()
        {
            MallOrder("T-c1", "S1", 1, 1, 2, 10m);
            // T-c2 is back-dated three days; apart from its age it matches T-c1, an unpaid pick-up
            // order awaiting confirmation.
            MallOrder("T-c2", "S1", 1, 1, 2, 10m, created: DateTime.Now.AddDays(-3));
            Assert.Equal("请求成功！", (string)Post("CheckMallOrderList", new { OrderIds = new[] { "T-c1" } })["Msg"]);
            // One stale id fails the whole set, even though T-c1 alone passes.
            Assert.Equal("数据异常，请刷新后重新提单！", (string)Post("CheckMallOrderList", new { OrderIds = new[] { "T-c1", "T-c2" } })["Msg"]);
            // A missing OrderIds list gives its own message.
            Assert.Equal("订单ID 集合不能为空！", (string)Post("CheckMallOrderList", new { })["Msg"]);
        }
        #endregion

        #region 顾客
        [Fact]
        public void ConsumerStatisticsListTheAdminsStores()
        {
            var stores = Post("GetStatisticConsumerList", new { CustomerAdminMainId = "A1" })["Data"];
            // S1 has the two seeded members, C1 and C2.
            Assert.Equal(2, (int)stores.First(t => (string)t["CustomerId"] == "S1")["CumulativeConsumersCnt"]);
        }

        [Fact]
        public void StoresConsumersAreCounted()
        {
            var stat = Post("GetStatisticConsumerModel", new { CustomerId = "S1" })["Data"];
            Assert.Equal(2, (int)stat["ConsumerCount"]);
            // An unknown store gives a count of 0 rather than an error message.
            Assert.Equal(0, (int)Post("GetStatisticConsumerModel", new { CustomerId = "S-none" })["Data"]["ConsumerCount"]);
        }

        [Fact]
        public void StoresConsumersAreListed()
        {
            // Only membership is checked, since the list order is not asserted.
            var names = Post("GetResConsumerList", new { CustomerId = "S1" })["Data"].Select(t => (string)t["RealName"]).ToList();
            Assert.Contains("张三", names);
            Assert.Contains("李四", names);
        }

        [Fact]
        public void ConsumerDetailCarriesTheClerk()
        {
            var consumer = Post("GetResConsumerMainModel", new { CustomerId = "S1", ConsumerMainId = "C1" })["Data"];
            Assert.Equal("张三", (string)consumer["RealName"]);
            Assert.Equal("小王", (string)consumer["ClerkNickname"]);
            // C2 has no clerk link, and its detail request is expected to return this message.
            Assert.Equal("用户数据不存在或未授权手机号!", (string)Post("GetResConsumerMainModel", new { CustomerId = "S1", ConsumerMainId = "C2" })["Msg"]);
        }
        #endregion
    }
}
