/*
 * Tests the SuperClientService through the running program, with each test using its own login
 * name (store101 onward). Because the tables and the fixture are shared, each store's rows stay
 * apart. Logins are cached per name in a static dictionary, so each store logs in once. Seed
 * writes rows straight into tables, adding tables and columns as needed, and Members, Tag, Clerk
 * and SeedArticles build test data on top of it. Call sends most operations through program.Post;
 * for the two operations whose parameter is named reqData, it builds the signed request itself.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The SuperClientService's operations, through the running program. Each test logs in as its own store.
    /// </summary>
    public class SuperClientServiceTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Passed in every coupon's PriceAddIdList.
        /// </summary>
        private const string PriceAdd999 = "317BE886-9185-4D69-91F2-EB27DE00BD44";
        /// <summary>
        /// Static, so it outlives the per-test class instances xUnit creates, and one login per
        /// name is reused across tests. GetOrAdd can run the factory twice if two tests ask for the
        /// same new name at once; here each name belongs to one test, except that store106 and
        /// store107 are used together in one test.
        /// </summary>
        private static readonly ConcurrentDictionary<string, JObject> logins = new ConcurrentDictionary<string, JObject>();
        private readonly RunningProgram program;

        public SuperClientServiceTests(RunningProgram program)
        {
            this.program = program;
        }

        #region 导购文章

        [Fact]
        public void ShopAdCategoryListGivesTheChannelsCategoriesWithTheNewPictureAddress()
        {
            // Two categories in different channels; asking with ChannelId 0 is expected to return
            // only the channel-1 one.
            Seed("TJ_WisdomStore_ShopAdCategory", new { ShopAdCategoryId = "CAT-GUIDE", ChannelId = 1, CategoryTitle = "选购指南", CategoryPictureUrl = "http://media-bucket.oss.example/guide.png", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_ShopAdCategory", new { ShopAdCategoryId = "CAT-OTHER", ChannelId = 2, CategoryTitle = "别的渠道", CategoryPictureUrl = "x.png", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            var res = Call("store101", "ShopAdCategoryList", new { ChannelId = 0 })["Data"].Single();
            Assert.Equal("选购指南", (string)res["CategoryTitle"]);
            // The picture address comes back on the program's own oss path, keeping the file name.
            Assert.Equal("http://127.0.0.1/oss/guide.png", (string)res["CategoryPictureUrl"]);
        }

        [Fact]
        public void GetShopAdDetailModelListGivesTheCategorysArticlesAndRefusesAClosedCategory()
        {
            SeedArticles();
            // The keyword limits the three seeded articles to the one whose title matches it.
            var res = Call("store102", "GetShopAdDetailModelList", new { ShopAdCategoryId = "CAT-GUIDE", KeyWords = "钻石", Pagination = new { Page = 1, Rows = 10 } });
            var article = res["Data"].Single();
            Assert.Equal("钻石选购", (string)article["Title"]);
            // The browse address contains the article id.
            Assert.Contains("/TutorialDetail/ART-1?", (string)article["BrowseUrl"]);
            // CAT-CLOSED is never seeded, so the category counts as closed and the request is
            // refused.
            Assert.Equal("该类别已失效！", (string)Call("store102", "GetShopAdDetailModelList", new { ShopAdCategoryId = "CAT-CLOSED", Pagination = new { Page = 1, Rows = 10 } })["Msg"]);
        }

        [Fact]
        public void ShopAdDetailGivesTheArticleWithItsCounts()
        {
            SeedArticles();
            var res = Call("store103", "ShopAdDetail", new { ShopAdDetailId = "ART-2" })["Data"];
            Assert.Equal("黄金保养", (string)res["Title"]);
            // VP is seeded as 5 and read back unchanged.
            Assert.Equal(5, (int)res["VP"]);
            Assert.Equal("编号不能为空", (string)Call("store103", "ShopAdDetail", new { })["Msg"]);
        }

        [Fact]
        public void InsertShopAdDetailInteractionCountsLikes()
        {
            SeedArticles();
            // ART-3 is seeded with Likes 1; each like (InteractionType 2) adds one, so two calls
            // give 3.
            Assert.True((bool)Call("store104", "InsertShopAdDetailInteraction", new { ShopAdDetailId = "ART-3", InteractionType = 2 })["Data"]);
            Call("store104", "InsertShopAdDetailInteraction", new { ShopAdDetailId = "ART-3", InteractionType = 2 });
            Assert.Equal(3, (int)Call("store104", "ShopAdDetail", new { ShopAdDetailId = "ART-3" })["Data"]["Likes"]);
        }

        #endregion

        #region 标签

        [Fact]
        public void EidtConsumerTagMainMakesATagOnTheMembersAndRefusesAnUnchangedOne()
        {
            string c = Members("store105");
            // Tags both seeded members; the tag then reports a ConsumerCount of 2.
            Assert.Equal("保存成功!", (string)Call("store105", "EidtConsumerTagMain", new { TagMainName = "VIP", ShowMark = 1, ConsumerMainIds = new[] { c + "-1", c + "-2" } })["Msg"]);
            var tag = Call("store105", "GetConsumerTagMainList", new { })["Data"].Single();
            Assert.Equal("VIP", (string)tag["TagMainName"]);
            Assert.Equal(2, (int)tag["ConsumerCount"]);
            // Saving the same tag name with no member list gives the no-change message rather than
            // a second tag.
            Assert.Equal("保存成功，标签无变动!", (string)Call("store105", "EidtConsumerTagMain", new { TagMainName = "VIP", ShowMark = 1 })["Msg"]);
            Assert.Equal("标签名称不能为空!", (string)Call("store105", "EidtConsumerTagMain", new { })["Msg"]);
        }

        [Fact]
        public void GetConsumerTagMainListListsOnlyTheStoresTags()
        {
            string c = Members("store106");
            Call("store106", "EidtConsumerTagMain", new { TagMainName = "婚嫁", ConsumerMainIds = new[] { c + "-1" } });
            // A tag made by another store must not appear in store106's list.
            Call("store107", "EidtConsumerTagMain", new { TagMainName = "别家的" });
            Assert.Equal(new[] { "婚嫁" }, Call("store106", "GetConsumerTagMainList", new { })["Data"].Select(t => (string)t["TagMainName"]));
        }

        [Fact]
        public void GetConsumerTagMainModelGivesTheTagWithItsMembers()
        {
            string c = Members("store108");
            // Tag creates the tag on member 2 only and returns the new tag's id.
            string tagId = Tag("store108", "回头客", c + "-2");
            var tag = Call("store108", "GetConsumerTagMainModel", new { ConsumerTagMainId = tagId })["Data"];
            Assert.Equal(new[] { c + "-2" }, tag["ConsumerList"].Select(t => (string)t["ConsumerMainId"]));
            Assert.Equal("标签不存在!", (string)Call("store108", "GetConsumerTagMainModel", new { })["Msg"]);
        }

        [Fact]
        public void GetConsumerMainListGivesTheMembersWithTheTag()
        {
            string c = Members("store109");
            string tagId = Tag("store109", "高净值", c + "-1");
            // Only member 1 carries the tag, so only its nickname comes back.
            Assert.Equal(new[] { "会员一" }, Call("store109", "GetConsumerMainList", new { ConsumerTagMainId = tagId })["Data"].Select(t => (string)t["NickName"]));
        }

        [Fact]
        public void RemoveConsumerTagTakesTheTagOffTheMembers()
        {
            string c = Members("store110");
            string tagId = Tag("store110", "待跟进", c + "-1", c + "-2");
            // A removal without ConsumerMainIds is refused. Removing member 1 leaves member 2 on
            // the tag.
            Assert.Equal("请选择要移除的用户!", (string)Call("store110", "RemoveConsumerTag", new { ConsumerTagMainId = tagId })["Msg"]);
            Assert.Equal("操作成功", (string)Call("store110", "RemoveConsumerTag", new { ConsumerTagMainId = tagId, ConsumerMainIds = new[] { c + "-1" } })["Msg"]);
            Assert.Equal(new[] { c + "-2" }, Call("store110", "GetConsumerTagMainModel", new { ConsumerTagMainId = tagId })["Data"]["ConsumerList"].Select(t => (string)t["ConsumerMainId"]));
        }

        #endregion

        #region 会员

        [Fact]
        public void GetResConsumerListGivesTheMembersWithTheirTagsAndColours()
        {
            string c = Members("store111");
            Tag("store111", "VIP", c + "-1");
            var member = Call("store111", "GetResConsumerList", new { SearchString = "会员一" })["Data"].Single();
            // Tags lists the tag names, and TagColorList holds one colour entry for the single
            // tag.
            Assert.Equal(new[] { "VIP" }, member["Tags"].Select(t => (string)t));
            Assert.Equal("#f9cdcd", (string)member["TagColorList"].Single()["FontColor"]);
        }

        [Fact]
        public void GetResConsumerMainModelGivesTheMemberWithItsClerk()
        {
            string c = Members("store112");
            // Links member 1 to a clerk, so the member model carries that clerk's nickname and
            // mobile.
            Clerk("store112", c + "-K1", "小美", "13900000001", c + "-1");
            var member = Call("store112", "GetResConsumerMainModel", new { ConsumerMainId = c + "-1" })["Data"];
            Assert.Equal("会员一", (string)member["NickName"]);
            Assert.Equal("小美", (string)member["ClerkNickname"]);
            Assert.Equal("13900000001", (string)member["ClerkMobile"]);
        }

        [Fact]
        public void GetResConsumerMainModelOfANewWeChatUserAsksForTheMobile()
        {
            Members("store113");
            // The UniqueId matches no seeded OpenId, so the member-not-found-or-no-mobile message
            // comes back.
            Assert.Equal("用户数据不存在或未授权手机号!", (string)Call("store113", "GetResConsumerMainModel", new { UniqueId = "OPENID-NEW-113" })["Msg"]);
        }

        [Fact]
        public void EditConsumerMainModelSavesTheMemberAndItsTags()
        {
            string c = Members("store114");
            // The tag starts with no members; the edit below sets it on member 2.
            string tagId = Tag("store114", "生日");
            Assert.Equal("保存成功!", (string)Call("store114", "EditConsumerMainModel", new { ConsumerMainId = c + "-2", RealName = "王二", Remark = "喜欢足金", Mobile = "13700000002", Tags = new[] { tagId } })["Msg"]);
            // The search finds member 2 by its newly saved RealName; the member shows the saved
            // Remark and the one tag.
            var member = Call("store114", "GetResConsumerList", new { SearchString = "王二" })["Data"].Single();
            Assert.Equal("喜欢足金", (string)member["Remark"]);
            Assert.Equal(new[] { "生日" }, member["Tags"].Select(t => (string)t));
            // An empty request names no member and is refused.
            Assert.Equal("用户数据不存在!", (string)Call("store114", "EditConsumerMainModel", new { })["Msg"]);
        }

        #endregion

        #region 顾问与会员

        [Fact]
        public void GetResClerkConsumerMainModelGivesTheMembersClerk()
        {
            string c = Members("store115");
            Clerk("store115", c + "-K1", "阿杰", "13900000002", c + "-2");
            // The UniqueId is member 2's OpenId, so the clerk linked to member 2 is found.
            Assert.Equal("阿杰", (string)Call("store115", "GetResClerkConsumerMainModel", new { UniqueId = c + "-OPEN-2" })["Data"]["ClerkNickname"]);
            Assert.Equal("用户数据不存在!", (string)Call("store115", "GetResClerkConsumerMainModel", new { })["Msg"]);
        }

        [Fact]
        public void GetResClerkConsumerModelGivesTheClerkOfARetailOrder()
        {
            string c = Members("store116");
            Clerk("store116", c + "-K1", "小丽", "13900000003", c + "-1");
            // The retail order carries member 1's OpenId as UniqueId, which leads to that member's
            // clerk. OrderNo is taken from PalletOrderNo.
            Seed("TJ_WisdomStore_ClientOrderToc", new { OrderId = c + "-O1", CustomerId = Customer("store116"), UniqueId = c + "-OPEN-1", PalletOrderNo = "P20240001", OrderState = 1 });
            var res = Call("store116", "GetResClerkConsumerModel", new { ShopOrderId = c + "-O1" })["Data"];
            Assert.Equal("小丽", (string)res["ClerkNickname"]);
            Assert.Equal("P20240001", (string)res["OrderNo"]);
            Assert.Equal("订单ID不能为空！", (string)Call("store116", "GetResClerkConsumerModel", new { })["Msg"]);
        }

        [Fact]
        public void GetResClerkConsumerListGivesTheClerksOfTheOrders()
        {
            string c = Members("store117");
            string customer = Customer("store117");
            Clerk("store117", c + "-K1", "大伟", "13900000004", c + "-1");
            // O1 names member 1, who is linked to the clerk; O2 names no member and carries only
            // OrderFrom.
            Seed("TJ_WisdomStore_ClientOrder", new { OrderId = c + "-O1", ShopOrderNo = "S1", CustomerId = customer, OrderType = 1, ConsumerMainId = c + "-1", DeleteMark = 0 });
            Seed("TJ_WisdomStore_ClientOrder", new { OrderId = c + "-O2", ShopOrderNo = "S2", CustomerId = customer, OrderType = 1, OrderFrom = "电话订单", DeleteMark = 0 });
            var list = Call("store117", "GetResClerkConsumerList", new { OrderIds = new[] { c + "-O1", c + "-O2" } })["Data"];
            // Results follow the order of the ids asked for; the order without a member reports
            // its OrderFrom as Contact.
            Assert.Equal(new[] { "S1", "S2" }, list.Select(t => (string)t["OrderNo"]));
            Assert.Equal("大伟", (string)list.First()["ClerkNickname"]);
            Assert.Equal("电话订单", (string)list.Last()["Contact"]);
        }

        [Fact]
        public void GetResClerkConsumerModelAndListGiveTheOrdersAskedFor()
        {
            // This store has no members or clerks, so only the order lookup itself is exercised.
            string customer = Customer("store129");
            Seed("TJ_WisdomStore_ClientOrderToc", new { OrderId = "S129-O1", CustomerId = customer, PalletOrderNo = "P1", OrderFrom = "电话订单", OrderState = 1 });
            Seed("TJ_WisdomStore_ClientOrderToc", new { OrderId = "S129-O2", CustomerId = customer, PalletOrderNo = "P2", OrderFrom = "电话订单", OrderState = 1 });
            Seed("TJ_WisdomStore_ClientOrder", new { OrderId = "S129-O3", ShopOrderNo = "S3", CustomerId = customer, OrderType = 1, OrderFrom = "电话订单", DeleteMark = 0 });
            Seed("TJ_WisdomStore_ClientOrder", new { OrderId = "S129-O4", ShopOrderNo = "S4", CustomerId = customer, OrderType = 2, OrderFrom = "电话订单", DeleteMark = 0 });
            Assert.Equal("S129-O2", (string)Call("store129", "GetResClerkConsumerModel", new { ShopOrderId = "S129-O2" })["Data"]["OrderId"]);
            // ShopOrderIds look up retail orders (OrderNo from PalletOrderNo); OrderIds look up
            // client orders, and the OrderType 2 order is left out.
            Assert.Equal(new[] { "P2" }, Call("store129", "GetResClerkConsumerList", new { ShopOrderIds = new[] { "S129-O2" } })["Data"].Select(t => (string)t["OrderNo"]));
            Assert.Equal(new[] { "S3" }, Call("store129", "GetResClerkConsumerList", new { OrderIds = new[] { "S129-O3", "S129-O4" } })["Data"].Select(t => (string)t["OrderNo"]));
        }

        #endregion

        #region 顾问

        [Fact]
        public void EditCustomerClerkModelAddsAClerkAndChecksIt()
        {
            // Checks run in this order: a missing nickname, then a mobile that is not 11 digits,
            // then success.
            Assert.Equal("昵称不能为空!", (string)Call("store118", "EditCustomerClerkModel", new { CustomerClerkModel = new { Mobile = "13900000005" } })["Msg"]);
            Assert.Equal("请输入正确的11位数字手机号！", (string)Call("store118", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("小美", "139") })["Msg"]);
            Assert.Equal("操作成功!", (string)Call("store118", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("小美", "13900000005") })["Msg"]);
            var clerk = Call("store118", "GetCustomerClerkList", new { })["Data"].Single();
            Assert.Equal("13900000005", (string)clerk["Mobile"]);
            // Contact is the value NewClerk sends, read back from the list.
            Assert.Equal("西湖店", (string)clerk["Contact"]);
        }

        [Fact]
        public void GetCustomerClerkListSearchesTheStoresClerks()
        {
            Call("store119", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("阿芳", "13900000006") });
            Call("store119", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("阿强", "13900000007") });
            Assert.Equal(2, Call("store119", "GetCustomerClerkList", new { })["Data"].Count());
            // The search text matches part of the second clerk's mobile.
            Assert.Equal(new[] { "阿强" }, Call("store119", "GetCustomerClerkList", new { SearchString = "0007" })["Data"].Select(t => (string)t["NickName"]));
        }

        [Fact]
        public void GetCustomerClerkModelGivesTheClerkAndNeedsAnId()
        {
            Call("store120", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("老陈", "13900000008") });
            string id = (string)Call("store120", "GetCustomerClerkList", new { })["Data"].Single()["CustomerClerkId"];
            Assert.Equal("老陈", (string)Call("store120", "GetCustomerClerkModel", new { CustomerClerkId = id })["Data"]["NickName"]);
            // No id at all gets one message; an id that matches no clerk gets another.
            Assert.Equal("主键ID或Encode不能为空！", (string)Call("store120", "GetCustomerClerkModel", new { })["Msg"]);
            Assert.Equal("顾问信息异常，请咨询客服！", (string)Call("store120", "GetCustomerClerkModel", new { CustomerClerkId = "NONE" })["Msg"]);
        }

        [Fact]
        public void SetCustomerClerkTopPutsTheClerkFirst()
        {
            Call("store121", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("甲", "13900000009") });
            Call("store121", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("乙", "13900000010") });
            var clerks = Call("store121", "GetCustomerClerkList", new { })["Data"];
            // The later-added clerk is last in the list before it is moved to the top.
            string last = (string)clerks.Last()["CustomerClerkId"];
            Assert.Equal("操作成功", (string)Call("store121", "SetCustomerClerkTop", new { CustomerClerkId = last, TopMark = 1 })["Msg"]);
            var first = Call("store121", "GetCustomerClerkList", new { })["Data"].First();
            Assert.Equal(last, (string)first["CustomerClerkId"]);
            Assert.Equal(1, (int)first["TopMark"]);
            // A request without an id is refused with the parameter message.
            Assert.Equal("请求参数异常！", (string)Call("store121", "SetCustomerClerkTop", new { })["Msg"]);
        }

        [Fact]
        public void ChangeCustomerClerkModelMovesTheMembersToTheNewClerk()
        {
            string c = Members("store122");
            Clerk("store122", c + "-K1", "旧顾问", "13900000011", c + "-1", c + "-2");
            Clerk("store122", c + "-K2", "新顾问", "13900000012");
            // A target clerk without a WechatId is refused.
            Assert.Equal("该顾问未关联小程序，无法进行切换!", (string)Call("store122", "ChangeCustomerClerkModel", new { OriginalId = c + "-K1", CustomerClerkId = c + "-K2" })["Msg"]);
            // Clerk seeds no WechatId, so one is set directly in the table so the switch can go
            // through.
            program.Sql($"UPDATE TJ_WisdomStore_CustomerClerk SET WechatId = 'WX-K2' WHERE CustomerClerkId = '{c}-K2'");
            Assert.Equal("操作成功!", (string)Call("store122", "ChangeCustomerClerkModel", new { OriginalId = c + "-K1", CustomerClerkId = c + "-K2" })["Msg"]);
            // After the switch, both members of the old clerk count under the new one, and the old
            // clerk is disabled (EnabledMark 0).
            Assert.Equal(2, (int)Call("store122", "GetClerkStatisticalModel", new { CustomerClerkId = c + "-K2" })["Data"]["ConsumerCount"]);
            Assert.Equal(0, (int)Call("store122", "GetCustomerClerkList", new { })["Data"].Single(t => (string)t["NickName"] == "旧顾问")["EnabledMark"]);
        }

        [Fact]
        public void GetClerkStatisticalModelCountsTheClerksMembers()
        {
            string c = Members("store123");
            Clerk("store123", c + "-K1", "小周", "13900000013", c + "-1");
            // The clerk has one linked member, reported in both the count and the list.
            var res = Call("store123", "GetClerkStatisticalModel", new { CustomerClerkId = c + "-K1" })["Data"];
            Assert.Equal(1, (int)res["ConsumerCount"]);
            Assert.Equal("会员一", (string)res["ConsumerList"].Single()["NickName"]);
            Assert.Equal("请求参数异常!", (string)Call("store123", "GetClerkStatisticalModel", new { })["Msg"]);
        }

        [Fact]
        public void CheckUsedClerkMobileTellsWhetherAnotherClerkHasTheMobile()
        {
            Call("store124", "EditCustomerClerkModel", new { CustomerClerkModel = NewClerk("小吴", "13900000014") });
            string id = (string)Call("store124", "GetCustomerClerkList", new { })["Data"].Single()["CustomerClerkId"];
            // Data tells whether the mobile can be used: it is false when another clerk holds it
            // and true when the clerk given holds it. The third check is true because no clerk has
            // that number.
            Assert.False((bool)Call("store124", "CheckUsedClerkMobile", new { Mobile = "13900000014" })["Data"]);
            Assert.True((bool)Call("store124", "CheckUsedClerkMobile", new { Mobile = "13900000014", CustomerClerkId = id })["Data"]);
            Assert.True((bool)Call("store124", "CheckUsedClerkMobile", new { Mobile = "13900000099" })["Data"]);
            Assert.Equal("手机号不能为空！", (string)Call("store124", "CheckUsedClerkMobile", new { })["Msg"]);
        }

        #endregion

        #region 线下活动卡券

        [Fact]
        public void EditActiveCouponModelSavesAnActivityAndChecksIt()
        {
            // The empty-name case is checked first, and a valid one is then saved and listed.
            Assert.Equal("活动名称不能为空！", (string)Call("store125", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("") })["Msg"]);
            Assert.Equal("保存成功!", (string)Call("store125", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("开业满减") })["Msg"]);
            Assert.Equal(new[] { "开业满减" }, Call("store125", "GetResActiveCenterList", new { })["Data"].Select(t => (string)t["ActiveName"]));
        }

        [Fact]
        public void GetResActiveCenterListSearchesTheStoresActivities()
        {
            Call("store126", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("七夕满减") });
            Call("store126", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("国庆满减") });
            // Only the activity whose name contains the search text is listed.
            Assert.Equal(new[] { "国庆满减" }, Call("store126", "GetResActiveCenterList", new { SearchString = "国庆" })["Data"].Select(t => (string)t["ActiveName"]));
        }

        [Fact]
        public void GetActiveCouponMainModelGivesTheActivityWithItsRules()
        {
            Call("store127", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("中秋满减") });
            string id = (string)Call("store127", "GetResActiveCenterList", new { })["Data"].Single()["ActivityCenterId"];
            var res = Call("store127", "GetActiveCouponMainModel", new { ActivityCenterId = id })["Data"];
            Assert.Equal("中秋满减", (string)res["ActiveName"]);
            // The saved activity brings back its category list and its one coupon rule with a 1000
            // minimum.
            Assert.Equal(new[] { "CAT-RING" }, res["ProductCategoryIdList"].Select(t => (string)t));
            Assert.Equal(1000m, (decimal)res["CouponConfigModelList"].Single()["ConditionMinAmount"]);
            Assert.Equal("活动不存在!", (string)Call("store127", "GetActiveCouponMainModel", new { })["Msg"]);
        }

        [Fact]
        public void GetCouponMainConfigListDescribesTheCoupons()
        {
            // The price system and the CAT-RING category are seeded, so the coupon description can
            // name the fineness and category it is limited to.
            program.SeedPriceSystem();
            Seed("TJ_WisdomStore_CommonCategory", new { CategoryId = "CAT-RING", CategoryName = "戒指", EnabledMark = 1, SortCode = 1 });
            Call("store128", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("元旦满减") });
            string id = (string)Call("store128", "GetResActiveCenterList", new { })["Data"].Single()["ActivityCenterId"];
            var coupon = Call("store128", "GetCouponMainConfigList", new { ActivityCenterId = id })["Data"].Single();
            // The coupon name states the 1000 minimum of the one rule.
            Assert.Equal("满1000可全额抵扣", (string)coupon["CouponName"]);
            Assert.StartsWith("仅限成色（", (string)coupon["Description"]);
            Assert.StartsWith("仅限成色（足金）", (string)coupon["Description"]);
        }

        [Fact]
        public void GetCouponMainConfigListGivesOnlyTheActivitysCoupons()
        {
            Call("store130", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("春节满减") });
            Call("store130", "EditActiveCouponModel", new { ActiveCouponMainModel = Coupon("端午满减") });
            string id = (string)Call("store130", "GetResActiveCenterList", new { SearchString = "端午" })["Data"].Single()["ActivityCenterId"];
            // Reads the config id of the second activity straight from the table, so both lookups
            // below can be checked against it.
            string config = (string)program.Scalar($"SELECT CouponConfigId FROM TJ_WisdomStore_CouponConfig WHERE ActivityCenterId = '{id}'");
            Assert.Equal(config, (string)Call("store130", "GetCouponMainConfigList", new { ActivityCenterId = id })["Data"].Single()["CouponConfigId"]);
            // Searching by name finds only the matching activity's coupon, just as looking it up
            // by ActivityCenterId does.
            Assert.Equal(config, (string)Call("store130", "GetCouponMainConfigList", new { SearchString = "端午" })["Data"].Single()["CouponConfigId"]);
        }

        #endregion

        #region 数据

        private static object NewClerk(string nickname, string mobile)
        {
            // Contact is set to the same value that the clerk tests expect back.
            return new { Nickname = nickname, Mobile = mobile, Contact = "西湖店", Avatar = "avatar.png", ResumeBackground = "card.png" };
        }

        private static object Coupon(string name)
        {
            // Dates are relative to now: the activity started a day ago and ends in 30 days, and
            // coupons are valid for 60 days, so the activity is running when the tests read it.
            var now = DateTime.Now;
            return new
            {
                ActiveName = name,
                Remark = "到店即领",
                ActivityStartDate = WcfDate(now.AddDays(-1)),
                ActivityEndDate = WcfDate(now.AddDays(30)),
                DateMark = 1,
                ValidTo = WcfDate(now.AddDays(60)),
                ConditionValues = new[] { "1" },
                PriceAddIdList = new[] { PriceAdd999 },
                ProductCategoryIdList = new[] { "CAT-RING" },
                ConsumerTagList = new[] { new { Type = 1, Tags = new[] { new { Id = "ALL", Value = "全部" } } } },
                CouponConfigModelList = new[] { new { DiscountType = 2, Amount = 100m, ConditionMinAmount = 1000m } }
            };
        }

        /// <summary>
        /// A date as WCF's JSON reads it: "\/Date(ms)\/".
        /// </summary>
        private static JRaw WcfDate(DateTime date)
        {
            // JRaw is written into the body as it stands, so the escaped slashes reach the service
            // unchanged; 1000 ms gives "\/Date(1000)\/". DateTimeOffset takes the local offset for
            // a local DateTime.
            return new JRaw("\"\\/Date(" + new DateTimeOffset(date).ToUnixTimeMilliseconds() + ")\\/\"");
        }

        /// <summary>
        /// One category and three articles. ART-2 is seeded with VP 5 and ART-3 with Likes 1, and
        /// the tests rely on these counts. Seeding again replaces rows by id, so several tests can
        /// call this.
        /// </summary>
        private void SeedArticles()
        {
            Seed("TJ_WisdomStore_ShopAdCategory", new { ShopAdCategoryId = "CAT-GUIDE", ChannelId = 1, CategoryTitle = "选购指南", CategoryPictureUrl = "http://media-bucket.oss.example/guide.png", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_ShopAdDetail", new { ShopAdDetailId = "ART-1", ShopAdCategoryId = "CAT-GUIDE", Title = "钻石选购", VP = 0, Likes = 0, Shares = 0, EnabledMark = 1, DeleteMark = 0 });
            Seed("TJ_WisdomStore_ShopAdDetail", new { ShopAdDetailId = "ART-2", ShopAdCategoryId = "CAT-GUIDE", Title = "黄金保养", VP = 5, Likes = 0, Shares = 0, EnabledMark = 1, DeleteMark = 0 });
            Seed("TJ_WisdomStore_ShopAdDetail", new { ShopAdDetailId = "ART-3", ShopAdCategoryId = "CAT-GUIDE", Title = "珍珠挑选", VP = 0, Likes = 1, Shares = 0, EnabledMark = 1, DeleteMark = 0 });
        }

        /// <summary>
        /// Two members of the store ({prefix}-1 会员一, {prefix}-2 会员二); returns the prefix.
        /// </summary>
        private string Members(string login)
        {
            // The OpenIds follow {prefix}-OPEN-n and are the UniqueIds the clerk tests use. Member
            // 1 is created earlier than member 2.
            string customer = Customer(login), prefix = "M-" + login;
            Seed("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = prefix + "-1", CustomerId = customer, OpenId = prefix + "-OPEN-1", NickName = "会员一", Mobile = "13600000001", ConsumerCode = "C1", CreateDate = DateTime.Now.AddDays(-2) });
            Seed("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = prefix + "-2", CustomerId = customer, OpenId = prefix + "-OPEN-2", NickName = "会员二", Mobile = "13600000002", ConsumerCode = "C2", CreateDate = DateTime.Now.AddDays(-1) });
            return prefix;
        }

        /// <summary>
        /// The new tag is found again by searching its name; Single needs the name to match exactly
        /// one tag of the store.
        /// </summary>
        private string Tag(string login, string name, params string[] members)
        {
            Call(login, "EidtConsumerTagMain", new { TagMainName = name, ConsumerMainIds = members });
            return (string)Call(login, "GetConsumerTagMainList", new { SearchString = name })["Data"].Single()["ConsumerTagMainId"];
        }

        /// <summary>
        /// Seeds the clerk and one link row per member, each link id being the clerk id, a dash and
        /// the member id.
        /// </summary>
        private void Clerk(string login, string id, string nickname, string mobile, params string[] members)
        {
            string customer = Customer(login);
            Seed("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = id, CustomerId = customer, Nickname = nickname, Mobile = mobile, Contact = "西湖店", EnabledMark = 1, DeleteMark = 0, CreateDate = DateTime.Now.AddDays(-3), TopDate = DateTime.Now.AddDays(-3) });
            foreach (var member in members)
            {
                Seed("TJ_WisdomStore_CustomerClerkConsumerLink", new { CustomerClerkConsumerLinkId = id + "-" + member, CustomerId = customer, CustomerClerkId = id, ConsumerId = member });
            }
        }

        #endregion

        #region 调用

        /// <summary>
        /// Calls a SuperClientService operation as the logged-in store; the operations that take ReqEditClerkModel or
        /// ReqActivityCouponMainModel name their parameter "reqData".
        /// </summary>
        private JObject Call(string login, string operation, object data)
        {
            // Both paths use the cached login's token.
            string token = (string)Login(login)["Token"];
            if (operation != "EditCustomerClerkModel" && operation != "EditActiveCouponModel")
                return program.Post("SuperClientService", operation, data, token: token);
            // The sign is the MD5 of the whole string, upper-cased before hashing. The string
            // joins Token, AppId, Time and AppSecret in that order, with AppId fixed at 21.
            string time = RunningProgram.Now().ToString();
            string sign = RunningProgram.Md5(("Token=" + token + "AppId=21Time=" + time + "AppSecret=" + program.AppSecret).ToUpper());
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Headers["Token"] = token;
                client.Headers["AppId"] = "21";
                client.Headers["Time"] = time;
                client.Headers["Sign"] = sign;
                // These operations read their argument from a parameter named reqData, so the data
                // is wrapped in that field.
                string body = JsonConvert.SerializeObject(new { reqData = data });
                return JObject.Parse(client.UploadString($"http://127.0.0.1:{program.Port}/SuperClientService.svc/{operation}", body));
            }
        }

        private JObject Login(string login)
        {
            // Logs in on first use of a name and returns the same login object afterwards.
            return logins.GetOrAdd(login, name => program.LogIn(name));
        }

        /// <summary>
        /// The store's customer id, as the program knows it (the login's CustomerId).
        /// </summary>
        private string Customer(string login)
        {
            return (string)Login(login)["CustomerId"];
        }

        private void Seed(string table, object row)
        {
            // The first property becomes the primary key, so each row object lists its id first.
            var props = row.GetType().GetProperties();
            // Strings and dates become TEXT, decimals NUMERIC and every other type INTEGER.
            string Type(Type t) => t == typeof(string) || t == typeof(DateTime) ? "TEXT" : t == typeof(decimal) ? "NUMERIC" : "INTEGER";
            // Strings are quoted with single quotes doubled, dates are written with milliseconds,
            // and other values use invariant-culture text (100m becomes "100").
            string Value(object v) => v is string s ? "'" + s.Replace("'", "''") + "'"
                : v is DateTime d ? "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'"
                : Convert.ToString(v, CultureInfo.InvariantCulture);
            program.Sql($"CREATE TABLE IF NOT EXISTS \"{table}\" ({string.Join(", ", props.Select((p, i) => "\"" + p.Name + "\" " + Type(p.PropertyType) + (i == 0 ? " PRIMARY KEY" : "")))})");
            // Adds any column that a later row brings but the table lacks. For example, the second
            // ClientOrder row in one test has OrderFrom while the first does not. The key column
            // is skipped because it was created with the table.
            foreach (var p in props.Skip(1))
            {
                try
                {
                    program.Sql($"ALTER TABLE \"{table}\" ADD COLUMN \"{p.Name}\" {Type(p.PropertyType)}");
                }
                catch (Exception)
                {
                    // 列已有
                }
            }
            // INSERT OR REPLACE overwrites a row with the same key, so seeding the same id again
            // replaces it.
            program.Sql($"INSERT OR REPLACE INTO \"{table}\" ({string.Join(", ", props.Select(p => "\"" + p.Name + "\""))}) VALUES ({string.Join(", ", props.Select(p => Value(p.GetValue(row))))})");
        }

        #endregion
    }
}
