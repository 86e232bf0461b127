/*
 * Exercises ConsumerService operations through the shared RunningProgram; every request goes
 * through Post with the token of the store logged in by the constructor. The constructor, which
 * xUnit runs for each test, seeds clerk K1 linked to member C1 and an unlinked member C2. Tests
 * build further clerks, members, tags, coupons and feedback on top of that base, using ids of
 * their own. The acting member or clerk is named by UniqueId or WechatId, which the tests match to
 * the OpenId or WechatId of seeded rows. Tag, address, coupon and feedback ids are generated by
 * the service, so tests read them back from list operations before using them.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The ConsumerService's operations (members, clerks, addresses, tags, coupons, feedback), through the running program.
    /// The store is the logged-in store account's customer (Account's login); clerk K1 (wx-clerk) looks after member C1 (wx-c1).
    /// </summary>
    public class ConsumerServiceTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;
        /// <summary>
        /// Token, CustomerId and UserId from the one login made in the constructor. store becomes
        /// the CustomerId of every seeded row, and user keys the store row used by the registration
        /// test.
        /// </summary>
        private readonly string token;
        private readonly string store;
        private readonly string user;

        public ConsumerServiceTests(RunningProgram program)
        {
            this.program = program;
            var login = program.LogIn();
            token = (string)login["Token"];
            store = (string)login["CustomerId"];
            user = (string)login["UserId"];
            // K1 gets the ShowConsumerPhoneMark attribute, which the CRM model test relies on to
            // see C1's full mobile.
            Clerk("K1", "wx-clerk", "E1", "王顾问", "ShowConsumerPhoneMark");
            Member("C1", "wx-c1", "张三", "13800000001", "K1");
            // C2 has no clerk. It is the case used for the not-a-clerk, not-linked and
            // no-exclusive-clerk answers.
            Member("C2", "wx-c2", "李四", "13900000002", null);
        }

        private void Clerk(string id, string wechatId, string enCode, string name, string attributes = null)
        {
            // Writes an enabled clerk row for this store. attributes stays null unless given, as
            // for clerks K3 and K5.
            program.Row("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = id, CustomerId = store, WechatId = wechatId, EnCode = enCode, RealName = name, NickName = name, Attributes = attributes, EnabledMark = 1, CreateDate = DateTime.Now });
        }

        private void Member(string id, string openId, string name, string mobile, string clerkId)
        {
            // ConsumerCode is 'C-' plus the member id. A non-null clerkId also writes a link row
            // with id 'L-' plus the member id, naming the clerk as both CustomerClerkId and
            // OriginalId.
            program.Row("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = id, CustomerId = store, OpenId = openId, RealName = name, Mobile = mobile, ConsumerIntId = 0, ConsumerCode = "C-" + id, CreateDate = DateTime.Now });
            if (clerkId != null)
            {
                program.Row("TJ_WisdomStore_CustomerClerkConsumerLink", new { CustomerClerkConsumerLinkId = "L-" + id, CustomerId = store, CustomerClerkId = clerkId, ConsumerId = id, OriginalId = clerkId });
            }
        }

        /// <summary>
        /// Posts to ConsumerService with the store token fixed in the constructor.
        /// </summary>
        private JObject Post(string operation, object data)
        {
            return program.Post("ConsumerService", operation, data, token: token);
        }

        private static object Address(string name, string city, int defaultMark)
        {
            // Builds a complete address with a fixed mobile, province, county and street; only the
            // name, city and default mark vary.
            return new { AcceptName = name, AcceptMobile = "13700000000", AcceptProvince = "广东", AcceptCity = city, AcceptCounty = "福田", AcceptAddress = "深南大道1号", DefaultMark = defaultMark };
        }

        #region 收货地址
        [Fact]
        public void AddedAddressesAreListedDefaultFirstAndAWordFilterRefusesOne()
        {
            // The first address is non-default and the second is default, yet the list must start
            // with the default one.
            Assert.Equal("添加成功", (string)Post("AddShippingAddress", new { UniqueId = "wx-a1", AcceptName = "甲", AcceptMobile = "1", AcceptCity = "深圳", AcceptCounty = "广东", AcceptAddress = "一号", DefaultMark = 0 })["Msg"]);
            Assert.Equal("添加成功", (string)Post("AddShippingAddress", new { UniqueId = "wx-a1", AcceptName = "乙", AcceptMobile = "2", AcceptCity = "广州", AcceptCounty = "广东", AcceptAddress = "二号", DefaultMark = 1 })["Msg"]);
            // A body without AcceptName is refused by naming that field. The next call's city
            // value trips the sensitive-word check.
            Assert.Equal("收货人姓名不能为空。", (string)Post("AddShippingAddress", new { UniqueId = "wx-a1", AcceptMobile = "3" })["Msg"]);
            Assert.Equal("您提交的内容包含敏感词，请修改后重新提交", (string)Post("AddShippingAddress", new { UniqueId = "wx-a1", AcceptName = "丙", AcceptMobile = "3", AcceptCity = "赌博", AcceptCounty = "x", AcceptAddress = "x" })["Msg"]);

            var list = Post("GetShippingAddressList", new { UniqueId = "wx-a1" });
            Assert.Equal(2, (int)list["RecordCount"]);
            // Only the two accepted addresses are counted, with the default 乙 ahead of 甲.
            Assert.Equal(new[] { "乙", "甲" }, list["Data"].Select(t => (string)t["AcceptName"]));
        }

        [Fact]
        public void AddressListFiltersByDefaultMark()
        {
            // Merge adds UniqueId to the shared address shape; the two rows differ only in name,
            // city and default mark.
            Post("AddShippingAddress", Merge(Address("丁", "珠海", 1), "wx-a2"));
            Post("AddShippingAddress", Merge(Address("戊", "佛山", 0), "wx-a2"));
            var defaults = Post("GetShippingAddressList", new { UniqueId = "wx-a2", DefaultMark = 1 });
            // Filtering by DefaultMark 1 leaves only the default address 丁.
            Assert.Equal("丁", (string)defaults["Data"].Single()["AcceptName"]);
        }

        [Fact]
        public void AddressModelIsReadByItsIdAndNeedsOne()
        {
            Post("AddShippingAddress", Merge(Address("己", "东莞", 1), "wx-a3"));
            // The address id is taken from the list. Reading the model without that id is then
            // refused as a bad parameter.
            string id = (string)Post("GetShippingAddressList", new { UniqueId = "wx-a3" })["Data"][0]["ConsumerShippingAddressId"];
            Assert.Equal("东莞", (string)Post("GetShippingAddressModel", new { UniqueId = "wx-a3", ConsumerShippingAddressId = id })["Data"]["AcceptCity"]);
            Assert.Equal("请输入正确的参数", (string)Post("GetShippingAddressModel", new { UniqueId = "wx-a3" })["Msg"]);
        }

        [Fact]
        public void EditedAddressIsReadBackAndADeletedOneIsGone()
        {
            Post("AddShippingAddress", Merge(Address("庚", "惠州", 1), "wx-a4"));
            string id = (string)Post("GetShippingAddressList", new { UniqueId = "wx-a4" })["Data"][0]["ConsumerShippingAddressId"];
            // Editing takes a list of address ids plus the new address. The same call with
            // DeleteMark 1 deletes the address instead, after which the list is empty.
            Assert.Equal("编辑成功！", (string)Post("EditShippingAddress", new { UniqueId = "wx-a4", ConsumerShippingAddressIds = new[] { id }, ShippingAddress = Address("庚", "中山", 1) })["Msg"]);
            Assert.Equal("中山", (string)Post("GetShippingAddressModel", new { UniqueId = "wx-a4", ConsumerShippingAddressId = id })["Data"]["AcceptCity"]);

            Assert.Equal("删除成功！", (string)Post("EditShippingAddress", new { UniqueId = "wx-a4", ConsumerShippingAddressIds = new[] { id }, DeleteMark = 1 })["Msg"]);
            Assert.Equal(0, (int)Post("GetShippingAddressList", new { UniqueId = "wx-a4" })["RecordCount"]);
        }

        private static JObject Merge(object address, string uniqueId)
        {
            // Turns the anonymous object into a JObject so that UniqueId can be added; setting a
            // key that already exists overwrites it.
            var o = JObject.FromObject(address);
            o["UniqueId"] = uniqueId;
            return o;
        }
        #endregion

        #region 会员
        [Fact]
        public void ClerkListsOnlyItsOwnMembersAndANonClerkIsRefused()
        {
            // wx-clerk is K1's WechatId, so its list holds C1 and not the unlinked C2. Using C2's
            // OpenId as UniqueId is refused as not a clerk.
            var list = Post("GetConsumerMainList", new { UniqueId = "wx-clerk" });
            Assert.Contains("张三", list["Data"].Select(t => (string)t["RealName"]));
            Assert.DoesNotContain("李四", list["Data"].Select(t => (string)t["RealName"]));
            Assert.Equal("用户非顾问，无法获取会员列表!", (string)Post("GetConsumerMainList", new { UniqueId = "wx-c2" })["Msg"]);
        }

        [Fact]
        public void MemberModelIsReadForItsClerk()
        {
            var res = Post("GetConsumerMainModel", new { UniqueId = "wx-clerk", ConsumerMainId = "C1" });
            Assert.Equal("张三", (string)res["Data"]["RealName"]);
            // C2 is not linked to K1, so reading it as K1 gives the not-found-or-unauthorised
            // message.
            Assert.Equal("用户数据不存在或未授权手机号!", (string)Post("GetConsumerMainModel", new { UniqueId = "wx-clerk", ConsumerMainId = "C2" })["Msg"]);
        }

        [Fact]
        public void CrmMemberModelHidesThePhoneFromAClerkWithoutTheRight()
        {
            // K1 has ShowConsumerPhoneMark and sees the full number. K9, whose attribute is None,
            // gets the mobile masked to its first 3 and last 4 digits.
            Assert.Equal("13800000001", (string)Post("GetResConsumerMainModel", new { UniqueId = "wx-clerk", ConsumerMainId = "C1" })["Data"]["Mobile"]);
            Clerk("K9", "wx-clerk9", "E9", "赵顾问", "None");
            Member("C9", "wx-c9", "孙九", "13500000009", "K9");
            Assert.Equal("135****0009", (string)Post("GetResConsumerMainModel", new { UniqueId = "wx-clerk9", ConsumerMainId = "C9" })["Data"]["Mobile"]);
        }

        [Fact]
        public void EditedMemberIsReadBackWithItsTags()
        {
            Member("C3", "wx-c3", "王五", "13600000003", "K1");
            // Without a ConsumerTagMainId this call creates the tag by name; its id is then found
            // by searching that name.
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "常客" });
            string tagId = (string)Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "常客" })["Data"][0]["ConsumerTagMainId"];

            // Saves a new name, mobile, remark and the one tag. Reading the member back shows the
            // tag's name in TagMainName.
            Assert.Equal("保存成功!", (string)Post("EditConsumerMainModel", new { UniqueId = "wx-clerk", ConsumerMainId = "C3", RealName = "王小五", Mobile = "13600000033", Remark = "喜欢足金", Tags = new[] { tagId } })["Msg"]);
            var member = Post("GetConsumerMainModel", new { UniqueId = "wx-clerk", ConsumerMainId = "C3" })["Data"];
            Assert.Equal("王小五", (string)member["RealName"]);
            Assert.Equal("喜欢足金", (string)member["Remark"]);
            Assert.Equal("常客", (string)member["TagMainName"]);
        }

        [Fact]
        public void CrmMemberListCarriesTagColours()
        {
            Member("C4", "wx-c4", "周四", "13600000004", "K1");
            // The tag is created with an empty member list. A second call, given the tag's id,
            // then adds C4 to it.
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "钻石", ConsumerMainIds = new string[0] });
            string tagId = (string)Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "钻石" })["Data"][0]["ConsumerTagMainId"];
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", ConsumerTagMainId = tagId, ConsumerMainIds = new[] { "C4" } });

            // Filtering by the tag yields only C4, whose TagColorList names the tag. An empty body
            // is refused as a request-parameter error.
            var member = Post("GetResConsumerList", new { UniqueId = "wx-clerk", ConsumerTagMainId = tagId })["Data"].Single();
            Assert.Equal("周四", (string)member["RealName"]);
            Assert.Equal("钻石", (string)member["TagColorList"][0]["TagName"]);
            Assert.Equal("请求参数异常!", (string)Post("GetResConsumerList", new { })["Msg"]);
        }

        [Fact]
        public void CrmLinkListExcludesMembersOfOtherClerks()
        {
            // The link list holds K1's linked member C1 and leaves out C2.
            var names = Post("GetResClerkConsumerLinkList", new { UniqueId = "wx-clerk" })["Data"].Select(t => (string)t["RealName"]).ToList();
            Assert.Contains("张三", names);
            Assert.DoesNotContain("李四", names);
        }

        [Fact]
        public void ClerkStatisticsCountItsMembers()
        {
            // No other members are linked to K5, so the counts are exact: two members, both
            // without tags.
            Clerk("K5", "wx-clerk5", "E5", "钱顾问");
            Member("C51", "wx-c51", "甲一", "1", "K5");
            Member("C52", "wx-c52", "甲二", "2", "K5");
            var stat = Post("GetStatisticClerkConsumerModel", new { UniqueId = "wx-clerk5" })["Data"];
            Assert.Equal(2, (int)stat["ConsumerCount"]);
            Assert.Equal(2, (int)stat["NoTagConsumerCount"]);
        }
        #endregion

        #region 标签
        [Fact]
        public void TagIsCreatedWithMembersAndADuplicateNameIsRefused()
        {
            // A second create with the same name is refused. A member's OpenId does not belong to
            // a clerk, so it cannot edit tags.
            Assert.Equal("保存成功!", (string)Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "婚庆", ConsumerMainIds = new[] { "C1" } })["Msg"]);
            Assert.Equal("该标签已存在!", (string)Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "婚庆" })["Msg"]);
            Assert.Equal("用户非顾问，无法编辑标签!", (string)Post("EidtConsumerTagMain", new { UniqueId = "wx-c1", TagMainName = "x" })["Msg"]);
        }

        [Fact]
        public void TagListCountsMembers()
        {
            // The tag is created with both seeded members, so its list entry must count 2.
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "生日", ConsumerMainIds = new[] { "C1", "C2" } });
            var tag = Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "生日" })["Data"].Single();
            Assert.Equal(2, (int)tag["ConsumerCount"]);
        }

        [Fact]
        public void TagModelListsItsMembers()
        {
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "回购", ConsumerMainIds = new[] { "C2" } });
            string tagId = (string)Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "回购" })["Data"][0]["ConsumerTagMainId"];
            // The tag model lists its members in ConsumerList; here that is C2 alone.
            var tag = Post("GetConsumerTagMainModel", new { UniqueId = "wx-clerk", ConsumerTagMainId = tagId })["Data"];
            Assert.Equal("回购", (string)tag["TagMainName"]);
            Assert.Equal("李四", (string)tag["ConsumerList"].Single()["RealName"]);
        }

        [Fact]
        public void MembersAreRemovedFromATag()
        {
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "流失", ConsumerMainIds = new[] { "C1", "C2" } });
            string tagId = (string)Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "流失" })["Data"][0]["ConsumerTagMainId"];
            // Removal needs member ids. After C1 is removed, the tag still counts C2.
            Assert.Equal("请选择要移除的用户!", (string)Post("RemoveConsumerTag", new { UniqueId = "wx-clerk", ConsumerTagMainId = tagId })["Msg"]);
            Assert.Equal("操作成功", (string)Post("RemoveConsumerTag", new { UniqueId = "wx-clerk", ConsumerTagMainId = tagId, ConsumerMainIds = new[] { "C1" } })["Msg"]);
            Assert.Equal(1, (int)Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "流失" })["Data"][0]["ConsumerCount"]);
        }
        #endregion

        #region 优惠券
        /// <summary>
        /// 券的会员标签条件：包含“全部会员”，无排除
        /// </summary>
        private const string AllMembers = "[{\"Type\":1,\"Tags\":[{\"Id\":\"02FFA261-A121-46CF-BB92-550FB3FF2FED\"}]},{\"Type\":2,\"Tags\":[]}]";

        private void CouponConfig(string id, string conditionValue)
        {
            // Every config seeded here has the same shape: DiscountType 2, Amount 50 with a 500
            // minimum, ValidDay 30 with DateMark 2, the all-members tag condition and no gold-type
            // or category limit. Only the id and ConditionValue vary.
            program.Row("TJ_WisdomStore_CouponConfig", new { CouponConfigId = id, CustomerId = store, ConditionValue = conditionValue, DiscountType = 2, Amount = 50m, ConditionMinAmount = 500m, DateMark = 2, ValidDay = 30, EnabledMark = 1, ConsumerTags = AllMembers, PriceAddIds = "", ProductCategoryIds = "" });
        }

        [Fact]
        public void ActivityCouponsOfAMethodAreListedWithTheirNames()
        {
            CouponConfig("CC-list", "7");
            // ConditionValue picks the activity method. Each test uses its own value (7, 8, 9, 10,
            // 12), so coupons seeded by other tests do not show up in its list.
            var list = Post("GetCouponMainConfigList", new { UniqueId = "wx-c1", ConditionValue = "7" })["Data"];
            // CouponName is not a seeded column, so the name comes from the service. A call
            // without ConditionValue is refused.
            Assert.Equal("满500可全额抵扣", (string)list.Single()["CouponName"]);
            Assert.Equal("活动方式不能为空!", (string)Post("GetCouponMainConfigList", new { UniqueId = "wx-c1" })["Msg"]);
        }

        [Fact]
        public void CouponForATagIsListedOnlyToTheTaggedMembersAndNamesItsGoldTypesAndCategories()
        {
            // 说明里的成色取系统加价品类的名称，品类取首页类目的名称
            program.Row("TalberenZJ_CommonV2PriceAdd", new { BuyCategoryId = "PA-Z999", BuyCategoryName = "足金999", EnabledMark = 1, SortCode = 9 });
            program.Row("TJ_WisdomStore_Category", new { CategoryId = "CAT-PENDANT", CategoryName = "吊坠", ParentId = "0", EnabledMark = 1, SortCode = 1 });
            // The tag holds only C1, and the config's ConsumerTags includes just that tag, so C1
            // sees the coupon while C2 gets an empty list.
            Post("EidtConsumerTagMain", new { UniqueId = "wx-clerk", TagMainName = "贵宾", ConsumerMainIds = new[] { "C1" } });
            string tagId = (string)Post("GetConsumerTagMainList", new { UniqueId = "wx-clerk", SearchString = "贵宾" })["Data"][0]["ConsumerTagMainId"];
            string tags = "[{\"Type\":1,\"Tags\":[{\"Id\":\"" + tagId + "\"}]},{\"Type\":2,\"Tags\":[]}]";
            // PriceAddIds and ProductCategoryIds point at the two rows just seeded; their names
            // fill the Description.
            program.Row("TJ_WisdomStore_CouponConfig", new { CouponConfigId = "CC-vip", CustomerId = store, ConditionValue = "12", DiscountType = 2, Amount = 50m, ConditionMinAmount = 500m, DateMark = 2, ValidDay = 30, EnabledMark = 1, ConsumerTags = tags, PriceAddIds = "PA-Z999", ProductCategoryIds = "CAT-PENDANT" });
            var coupon = Post("GetCouponMainConfigList", new { UniqueId = "wx-c1", ConditionValue = "12" })["Data"].Single();
            Assert.Equal("CC-vip", (string)coupon["CouponConfigId"]);
            Assert.Equal("仅限成色（足金999）、品类（吊坠）产品使用。", (string)coupon["Description"]);
            Assert.Empty(Post("GetCouponMainConfigList", new { UniqueId = "wx-c2", ConditionValue = "12" })["Data"]);
        }

        [Fact]
        public void GivenCouponIsInTheMembersList()
        {
            Member("C61", "wx-c61", "优一", "1", null);
            CouponConfig("CC-give", "8");
            // Giving needs at least one config id. The coupon given shows the config's Amount of
            // 50.
            Assert.Equal("操作成功!", (string)Post("GiveCouponsTask", new { UniqueId = "wx-c61", CouponConfigIds = new[] { "CC-give" } })["Msg"]);
            Assert.Equal("券不能为空!", (string)Post("GiveCouponsTask", new { UniqueId = "wx-c61" })["Msg"]);
            var coupons = Post("GetCustomerCouponConfigList", new { UniqueId = "wx-c61" })["Data"];
            Assert.Equal(50m, (decimal)coupons.Single()["Amount"]);
        }

        [Fact]
        public void MembersCouponListShowsOnlyTheirOwn()
        {
            Member("C62", "wx-c62", "优二", "1", null);
            Member("C63", "wx-c63", "优三", "1", null);
            CouponConfig("CC-own", "9");
            Post("GiveCouponsTask", new { UniqueId = "wx-c62", CouponConfigIds = new[] { "CC-own" } });
            // Giving the same config twice makes two coupons for C62 and none for C63.
            Post("GiveCouponsTask", new { UniqueId = "wx-c62", CouponConfigIds = new[] { "CC-own" } });
            Assert.Equal(2, (int)Post("GetCustomerCouponConfigList", new { UniqueId = "wx-c62" })["RecordCount"]);
            Assert.Equal(0, (int)Post("GetCustomerCouponConfigList", new { UniqueId = "wx-c63" })["RecordCount"]);
        }

        private string GiveOneCoupon(string member, string openId, string configId)
        {
            // Seeds a member without a clerk and a fresh config, gives one coupon, and returns
            // that coupon's CouponId as read from the member's list.
            Member(member, openId, "优", "1", null);
            CouponConfig(configId, "10");
            Post("GiveCouponsTask", new { UniqueId = openId, CouponConfigIds = new[] { configId } });
            return (string)Post("GetCustomerCouponConfigList", new { UniqueId = openId })["Data"][0]["CouponId"];
        }

        [Fact]
        public void UsedCouponCannotBeUsedAgain()
        {
            string couponId = GiveOneCoupon("C64", "wx-c64", "CC-use");
            Assert.Equal("操作成功!", (string)Post("UseCouponTask", new { UniqueId = "wx-c64", CouponIds = new[] { couponId }, OrderId = "O-64" })["Msg"]);
            // A second use on another order is refused, and UseMark stays 1.
            Assert.Equal("优惠券已使用!", (string)Post("UseCouponTask", new { UniqueId = "wx-c64", CouponIds = new[] { couponId }, OrderId = "O-65" })["Msg"]);
            Assert.Equal(1, (int)Post("GetCustomerCouponConfigList", new { UniqueId = "wx-c64" })["Data"][0]["UseMark"]);
        }

        [Fact]
        public void RecoveredCouponCanBeUsedAgain()
        {
            string couponId = GiveOneCoupon("C65", "wx-c65", "CC-back");
            Post("UseCouponTask", new { UniqueId = "wx-c65", CouponIds = new[] { couponId }, OrderId = "O-66" });
            // Recovery sets UseMark back to 0 and lets the coupon be used on a new order.
            Assert.Equal("保存成功!", (string)Post("RecoveryCoupon", new { UniqueId = "wx-c65", CouponIds = new[] { couponId } })["Msg"]);
            Assert.Equal(0, (int)Post("GetCustomerCouponConfigList", new { UniqueId = "wx-c65" })["Data"][0]["UseMark"]);
            Assert.Equal("操作成功!", (string)Post("UseCouponTask", new { UniqueId = "wx-c65", CouponIds = new[] { couponId }, OrderId = "O-67" })["Msg"]);
        }
        #endregion

        #region 推广注册
        [Fact]
        public void ExtensionRegistrationAnswersTheStoresShareFiles()
        {
            // The store row is keyed by the login's UserId; its EnCode S0001 is expected inside
            // the registration URL.
            program.Row("TJ_WisdomStore_ClientCustomerMain", new { CustomerId = user, EnCode = "S0001", UserName = "一号店", EnabledMark = 1 });
            // FileCoordinateJson is expected to come back parsed as FileParameter, so Y is read as
            // the number 20.
            program.Row("TJ_WisdomStore_APPShareFile", new { APPShareFileId = "F1", CategoryId = "APPReg", Title = "邀请有礼", ShareDescription = "注册", FileUrl = "http://127.0.0.1/f1.jpg", FileCoordinateJson = "{\"X\":10,\"Y\":20,\"P\":30}", SortCode = 1, EnabledMark = 1 });
            // With a single APPReg share file seeded, exactly one entry comes back, even though
            // Count is 5.
            var file = Post("FXExtensionReg", new { CategoryId = "APPReg", Count = 5 })["Data"].Single();
            Assert.Equal("邀请有礼", (string)file["Title"]);
            Assert.Equal(20, (int)file["FileParameter"]["Y"]);
            Assert.Contains("/S0001/", (string)file["RegUrl"]);
            // The operation makes its scratch folder by a Windows path beside the site (on Linux one name with backslashes).
            string scratch = RunningProgram.Site + @"\WisdomStore\RegShareImg\";
            // Directory.Delete without recursion expects an empty folder, and the Exists check
            // covers the case where no folder was made.
            if (System.IO.Directory.Exists(scratch))
            {
                System.IO.Directory.Delete(scratch);
            }
        }
        #endregion

        #region 顾问关系
        [Fact]
        public void ClerkListCountsLinkedMembers()
        {
            // Searching by name finds K1. Other tests, such as the referral and link tests, link
            // further members to K1, so only a lower bound on the count is checked.
            var clerk = Post("GetCustomerClerkList", new { SearchString = "王顾问" })["Data"].Single();
            Assert.Equal("K1", (string)clerk["CustomerClerkId"]);
            Assert.True((int)clerk["ConsumerCount"] >= 1);
        }

        [Fact]
        public void MembersClerkIsFoundThroughTheLink()
        {
            // The clerk is found through C1's link row; C2 has no link, so it gets the
            // no-exclusive-clerk message.
            Assert.Equal("王顾问", (string)Post("GetCustomerClerkModel", new { WechatId = "wx-c1" })["Data"]["RealName"]);
            Assert.Equal("未关联专属顾问！", (string)Post("GetCustomerClerkModel", new { WechatId = "wx-c2" })["Msg"]);
        }

        [Fact]
        public void MemberBindsAClerkCodeOnce()
        {
            Clerk("K3", "wx-clerk3", "E3", "孙顾问");
            Member("C31", "wx-c31", "绑一", "1", null);
            Member("C32", "wx-c32", "绑二", "2", null);
            // Binding by the clerk code E3 works once. A second member using E3 is refused, and an
            // unknown code is reported as no longer valid.
            Assert.Equal("关联成功", (string)Post("SaveCustomerClerkLink", new { WechatId = "wx-c31", EnCode = "E3" })["Msg"]);
            Assert.Equal("孙顾问", (string)Post("GetCustomerClerkModel", new { WechatId = "wx-c31" })["Data"]["RealName"]);
            Assert.Equal("此顾问码已绑定，无法重复绑定！", (string)Post("SaveCustomerClerkLink", new { WechatId = "wx-c32", EnCode = "E3" })["Msg"]);
            Assert.Equal("此顾问关联码已失效！", (string)Post("SaveCustomerClerkLink", new { WechatId = "wx-c32", EnCode = "NOPE" })["Msg"]);
        }

        [Fact]
        public void MemberIsLinkedToAClerkOnlyOnce()
        {
            Member("C71", "wx-c71", "链一", "1", null);
            // A second link for the same member is refused, even to the same clerk.
            Assert.Equal("关联成功", (string)Post("AddClerkConsumerLink", new { WechatId = "wx-c71", CustomerClerkId = "K1" })["Msg"]);
            Assert.Equal("客户已绑定专属顾问，无法重复关联！", (string)Post("AddClerkConsumerLink", new { WechatId = "wx-c71", CustomerClerkId = "K1" })["Msg"]);
        }

        [Fact]
        public void LinkStateTellsClerkLinkedAndUnlinked()
        {
            // The answer is 2 for a clerk's WechatId, 1 for a linked member and 0 for an unlinked
            // one.
            Assert.Equal(2, (int)Post("CheckCustomerClerkConsumerLink", new { WechatId = "wx-clerk" })["Data"]);
            Assert.Equal(1, (int)Post("CheckCustomerClerkConsumerLink", new { WechatId = "wx-c1" })["Data"]);
            Assert.Equal(0, (int)Post("CheckCustomerClerkConsumerLink", new { WechatId = "wx-c2" })["Data"]);
        }

        [Fact]
        public void ReferredMemberJoinsTheReferrersClerk()
        {
            Member("C81", "wx-c81", "荐一", "1", null);
            // ConsumerCode carries the referrer's OpenId. C81 joins K1 through C1 and gets Data 1,
            // while an unknown referrer gives 0.
            var res = Post("AddCustomerClerkConsumerLink", new { WechatId = "wx-c81", ConsumerCode = "wx-c1" });
            Assert.Equal(1, (int)res["Data"]);
            Assert.Equal("王顾问", (string)Post("GetCustomerClerkModel", new { WechatId = "wx-c81" })["Data"]["RealName"]);
            Assert.Equal(0, (int)Post("AddCustomerClerkConsumerLink", new { WechatId = "wx-c2", ConsumerCode = "wx-nobody" })["Data"]);
        }
        #endregion

        #region 客户反馈
        [Fact]
        public void FeedbackCategoriesAreATree()
        {
            // The root has a null ParentId and level 1. FC2, its child, is expected nested under
            // FeedbackCategoryModels rather than listed as a second root.
            program.Row("TJ_WisdomStore_FeedbackCategory", new { FeedbackCategoryId = "FC1", ParentId = (string)null, CategoryName = "商品", CategoryLevel = 1, CategoryState = 1, SortCode = 1 });
            program.Row("TJ_WisdomStore_FeedbackCategory", new { FeedbackCategoryId = "FC2", ParentId = "FC1", CategoryName = "质量", CategoryLevel = 2, CategoryState = 1, SortCode = 1 });
            var root = Post("GetFeedbackCategoryList", new { })["Data"].Single();
            Assert.Equal("商品", (string)root["CategoryName"]);
            Assert.Equal("质量", (string)root["FeedbackCategoryModels"].Single()["CategoryName"]);
        }

        [Fact]
        public void SentFeedbackIsListedForTheMember()
        {
            Member("C91", "wx-c91", "反一", "1", null);
            // Content is required; a body without FeedbackContent gets a prompt to describe the
            // feedback.
            Assert.Equal("保存成功", (string)Post("InsertFeedbackModel", new { UniqueId = "wx-c91", FeedbackContent = "金价更新慢" })["Msg"]);
            Assert.Equal("请描述反馈内容！", (string)Post("InsertFeedbackModel", new { UniqueId = "wx-c91" })["Msg"]);
            var list = Post("GetFeedbackModelList", new { UniqueId = "wx-c91" })["Data"];
            Assert.Equal("金价更新慢", (string)list.Single()["FeedbackContent"]);
        }

        [Fact]
        public void FeedbackListHoldsOnlyTheMembersOwn()
        {
            Member("C92", "wx-c92", "反二", "1", null);
            Member("C93", "wx-c93", "反三", "1", null);
            Post("InsertFeedbackModel", new { UniqueId = "wx-c92", FeedbackContent = "一" });
            Post("InsertFeedbackModel", new { UniqueId = "wx-c92", FeedbackContent = "二" });
            Assert.Equal(2, Post("GetFeedbackModelList", new { UniqueId = "wx-c92" })["Data"].Count());
            // For a member without feedback, Data may be null or an empty array; the ?. together
            // with FirstOrDefault accepts either.
            Assert.Null(Post("GetFeedbackModelList", new { UniqueId = "wx-c93" })["Data"]?.FirstOrDefault());
        }

        private string SendFeedback(string member, string openId, string content)
        {
            // Seeds the member, sends one feedback and returns its FeedbackId, read back from the
            // member's list.
            Member(member, openId, "反", "1", null);
            Post("InsertFeedbackModel", new { UniqueId = openId, FeedbackContent = content });
            return (string)Post("GetFeedbackModelList", new { UniqueId = openId })["Data"][0]["FeedbackId"];
        }

        [Fact]
        public void FeedbackModelIsReadByItsId()
        {
            string id = SendFeedback("C94", "wx-c94", "包装破损");
            Assert.Equal("包装破损", (string)Post("GetFeedbackModel", new { UniqueId = "wx-c94", FeedbackId = id })["Data"]["FeedbackContent"]);
            // An unknown feedback id answers a no-data message.
            Assert.Equal("查无数据!", (string)Post("GetFeedbackModel", new { UniqueId = "wx-c94", FeedbackId = "nope" })["Msg"]);
        }

        [Fact]
        public void FollowedFeedbackShowsTheReplyAndItsState()
        {
            string id = SendFeedback("C95", "wx-c95", "物流慢");
            // The follow-up is posted by FeedbackId alone, without a UniqueId. ReplyMark 2 and the
            // reply text then show on the feedback, and a follow-up without content is refused.
            Assert.Equal("保存成功", (string)Post("FollowFeedbackModel", new { FeedbackId = id, FollowContent = "已催促快递", ReplyMark = 2 })["Msg"]);
            var feedback = Post("GetFeedbackModel", new { UniqueId = "wx-c95", FeedbackId = id })["Data"];
            Assert.Equal(2, (int)feedback["ReplyMark"]);
            Assert.Equal("已催促快递", (string)feedback["ReplyContent"]);
            Assert.Equal("跟进回复内容不能为空！", (string)Post("FollowFeedbackModel", new { FeedbackId = id })["Msg"]);
        }
        #endregion
    }
}
