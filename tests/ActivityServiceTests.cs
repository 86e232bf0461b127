/*
 * Runs each ActivityService operation end to end against the RunningProgram fixture and checks the
 * answers' messages, codes and data. The constructor seeds shared rows before every test: the two
 * system tasks, the style mains with their details and params, and the SYSTEM special page that
 * new special pages draw their texts from. Each test logs in under its own store name so rows from
 * different tests do not meet. It then builds what it needs through the service itself, through
 * Insert, or through raw SQL updates. Insert creates tables and columns on demand and ignores
 * duplicate keys, which lets the seeding run again for every test.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The ActivityService's operations, through the running program: raffle activities with prizes, awards and tasks,
    /// a consumer's draws, a clerk's redemptions, custom activities and themed (special) pages.
    /// Management calls sign as the PC management system (AppId 51), consumers as the mini program (AppId 31).
    /// </summary>
    public class ActivityServiceTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Style of custom activities. It is answered for channel 1 but not for channel 3, and it
        /// lets InsertCustomActivity save without products.
        /// </summary>
        private const string CustomStyle = "EFD93E66-2BA5-441E-A16A-4EF960CFA867";
        /// <summary>
        /// Style of special pages. QureySpecialMainModelInfo answers it as a new page's style, and
        /// its #ff0000 colour, fg.png foreground and #123456 detail colour appear in the flash-sale
        /// and style-param tests.
        /// </summary>
        private const string LimitStyle = "9e72757e-a534-4398-8bfd-78e862b6d7ba";
        /// <summary>
        /// Static, so it outlives the per-test instances. It is keyed by database file, table and
        /// column, so each column's ALTER is tried once per database and again for a new database
        /// file.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> KnownColumns = new System.Collections.Generic.HashSet<string>();
        private readonly RunningProgram program;

        public ActivityServiceTests(RunningProgram program)
        {
            // xUnit makes a new instance for each test, so these seeds run before every test;
            // INSERT OR IGNORE keeps the repeats from adding rows.
            this.program = program;
            // 系统任务：下单、分享各最多3次抽奖
            Insert("TJ_StoreActivity_ActivityTask", new { TaskId = "SYS-ORDER", TaskNo = "E6EA99BF", TaskTitle = "下单", TotalMaxCount = 3, MaxCount = 3, DateCategory = 0, SystemMark = 1, EnabledMark = 1 });
            Insert("TJ_StoreActivity_ActivityTask", new { TaskId = "SYS-SHARE", TaskNo = "14157DC5", TaskTitle = "分享", TotalMaxCount = 3, MaxCount = 3, DateCategory = 0, SystemMark = 1, EnabledMark = 1 });
            // 专题与自建活动的样式、样式参数，专题模板
            Insert("TJ_WisdomStore_SpecialStyleMain", new { StyleMainId = CustomStyle, ChannelId = 1, SpecialStyleMainId = "SSM-CUSTOM", Title = "自建", CategoryId = 1, BackgroundColor = "#eeeeee", SortCode = 1, EnabledMark = 1 });
            Insert("TJ_WisdomStore_SpecialStyleMain", new { StyleMainId = "STYLE-B", ChannelId = 1, SpecialStyleMainId = "SSM-B", Title = "双列", CategoryId = 2, BackgroundColor = "#dddddd", SortCode = 2, EnabledMark = 1 });
            // This style has CategoryId 11 and no SpecialStyleMainId. Its single detail row below
            // supplies the foreground image and the ActivityColor value.
            Insert("TJ_WisdomStore_SpecialStyleMain", new { StyleMainId = LimitStyle, ChannelId = 1, Title = "限时", CategoryId = 11, BackgroundColor = "#ff0000", DoorwayDataNums = "3", SortCode = 3, EnabledMark = 1 });
            Insert("TJ_WisdomStore_SpecialStyleDetails", new { StyleDetailsId = "SSD-LIMIT", StyleMainId = LimitStyle, ChannelId = 1, DataCategory = 11, ForegroundImage = "fg.png", BackgroundColor = "#123456" });
            // The custom style's four params are seeded without values.
            foreach (var key in new[] { "ActivityColor", "ActivityBackGroundImg", "ActivityBanner", "ProductDisplay" })
            {
                Insert("TJ_WisdomStore_StyleParamSetting", new { ParamId = "PC-" + key, StyleMainId = CustomStyle, ParamKey = key, ParamName = key, SortCode = 1 });
            }
            // STYLE-B's ProductDisplay carries JSON options, and GetCustomActivityStyle answers
            // the first one's Key, two.
            Insert("TJ_WisdomStore_StyleParamSetting", new { ParamId = "PB-ProductDisplay", StyleMainId = "STYLE-B", ParamKey = "ProductDisplay", ParamName = "商品展示", ParamValues = "[{\"Key\":\"two\",\"Name\":\"双列\"}]", SortCode = 1 });
            Insert("TJ_WisdomStore_StyleParamSetting", new { ParamId = "PB-ActivityColor", StyleMainId = "STYLE-B", ParamKey = "ActivityColor", ParamName = "颜色", SortCode = 2 });
            Insert("TJ_WisdomStore_StyleParamSetting", new { ParamId = "PL-ActivityTitle", StyleMainId = LimitStyle, ParamKey = "ActivityTitle", ParamName = "标题", SortCode = 1 });
            Insert("TJ_WisdomStore_StyleParamSetting", new { ParamId = "PL-ShareTitle", StyleMainId = LimitStyle, ParamKey = "ShareTitle", ParamName = "分享标题", SortCode = 2 });
            Insert("TJ_WisdomStore_StyleParamSetting", new { ParamId = "PL-ActivityColor", StyleMainId = LimitStyle, ParamKey = "ActivityColor", ParamName = "颜色", SortCode = 3 });
            // The SYSTEM special page: new pages answer its title as SubTitle and its share title
            // as ShareTitle and as the ShareTitle param.
            Insert("TJ_WeChat_SpecialMain", new { SpecialMainId = "00cc8b02-4e1c-465e-aba8-a090f56451b9", CustomerId = "SYSTEM", Title = "金店限时特惠", ShareTitle = "快来抢购", ShareLogo = "share.png", ShareDescription = "限时特惠", CoverPicture = "cover.png", ActivityType = 0, DeleteMark = 0 });
        }

        #region helpers
        /// <summary>
        /// Login result kept per store: the token goes with every call and CustomerId scopes the
        /// rows the tests insert.
        /// </summary>
        private class Store
        {
            public string Token;
            public string CustomerId;
        }

        private Store LogIn(string name)
        {
            JObject login = program.LogIn(name);
            // CustomerId falls back to StoreCustomerId when the login answer has no CustomerId.
            return new Store { Token = (string)login["Token"], CustomerId = (string)(login["CustomerId"] ?? login["StoreCustomerId"]) };
        }

        /// <summary>门店管理端（PC 管理系统）</summary>
        private JObject Admin(Store store, string operation, object data = null)
        {
            // Uses AppId 51. Operations tied to a client app refuse the others;
            // GetCurrRaffleActivityDrawEntry, for one, is refused from here.
            return program.Post("ActivityService", operation, data, token: store.Token, appId: "51");
        }

        /// <summary>消费者、顾问（微信小程序）</summary>
        private JObject Mini(Store store, string operation, object data = null)
        {
            // Uses AppId 31. The consumer's or clerk's WeChat id travels in the request's
            // UniqueId.
            return program.Post("ActivityService", operation, data, token: store.Token, appId: "31");
        }

        /// <summary>智慧大屏</summary>
        private JObject Screen(Store store, string operation, object data = null)
        {
            // Uses AppId 21; GetResStoreRaffleActivityModel answers only this app and refuses the
            // mini program.
            return program.Post("ActivityService", operation, data, token: store.Token, appId: "21");
        }

        /// <summary>
        /// Puts a row in with SQL as a user does (the table is made if the program has not made it yet).
        /// </summary>
        private void Insert(string table, object row)
        {
            // Properties are taken in declaration order. The first becomes the table's primary
            // key, so every row object must list its id first.
            var values = row.GetType().GetProperties().Select(p => new { p.Name, Value = p.GetValue(row) }).ToList();
            // int and long map to INTEGER, double to REAL and decimal to NUMERIC. Anything else,
            // DateTime and null included, maps to TEXT.
            string Type(object v) => v is int || v is long ? "INTEGER" : v is double ? "REAL" : v is decimal ? "NUMERIC" : "TEXT";
            // DateTime is written with milliseconds, and strings have their quotes doubled, so
            // O'Neil becomes 'O''Neil'. Other values use the invariant culture, so 1.5 never turns
            // into 1,5.
            string Literal(object v) => v == null ? "NULL" : v is DateTime d ? "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'"
                : v is string s ? "'" + s.Replace("'", "''") + "'" : Convert.ToString(v, CultureInfo.InvariantCulture);
            // A missing table is created from this row's columns; an existing table is left as it
            // is.
            program.Sql($"CREATE TABLE IF NOT EXISTS \"{table}\" ({string.Join(", ", values.Select((v, i) => $"\"{v.Name}\" {Type(v.Value)}{(i == 0 ? " PRIMARY KEY" : "")}"))})");
            // The key column is skipped. KnownColumns.Add returns false for a column already
            // tried, so later rows with that column do not ALTER again.
            foreach (var v in values.Skip(1).Where(v => KnownColumns.Add(program.DatabaseFile + "|" + table + "|" + v.Name)))
            {
                try
                {
                    // SQLite has no ADD COLUMN IF NOT EXISTS, so an existing column surfaces as
                    // this exception and is ignored.
                    program.Sql($"ALTER TABLE \"{table}\" ADD COLUMN \"{v.Name}\" {Type(v.Value)}");
                }
                catch (Mono.Data.Sqlite.SqliteException)
                {
                    // 列已存在
                }
            }
            // A row whose key already exists stays as it was, so a later Insert cannot change it;
            // Products uses UPDATE for that.
            program.Sql($"INSERT OR IGNORE INTO \"{table}\" ({string.Join(", ", values.Select(v => $"\"{v.Name}\""))}) VALUES ({string.Join(", ", values.Select(v => Literal(v.Value)))})");
        }

        private static string Day(int days)
        {
            // Local time shifted by whole days, to the second: Day(-1) is this moment yesterday.
            return DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss");
        }

        private string NewRaffle(Store store, string title)
        {
            // Starts yesterday, ends in 10 days and allows redemption for 20, so a new raffle is
            // already within its dates.
            var added = Admin(store, "AddRaffleActivityModel", new { RaffleActivityModel = new { Title = title, StartDate = Day(-1), EndDate = Day(10), RedemptionEndDate = Day(20), DrawEntry = "entry-" + title + ".png" } });
            Assert.Equal("添加成功!", (string)added["Msg"]);
            return (string)added["Data"];
        }

        private string NewPrize(Store store, string name, int prizeType = 1)
        {
            // Code 0 means saved. The id is then found by name in the store's prize list, so prize
            // names must differ within a store.
            Assert.Equal(0, (int)Admin(store, "UpdateActivityPrizeModel", new { ActivityPrizeModel = new { PrizeName = name, PrizeType = prizeType, CoverPicture = name + ".png" } })["Code"]);
            return (string)Admin(store, "GetActivityPrizeList", new { })["Data"].First(t => (string)t["PrizeName"] == name)["PrizeId"];
        }

        private JObject SaveAward(Store store, string activityId, int level, decimal probability, string prizeId = null, string title = null, int number = 10, int? awardsType = null)
        {
            // Level 0 is the thank-you award and is sent with no PrizeType; other levels send
            // PrizeType 1. No AwardId is ever sent here, so changing an existing award takes a
            // direct call, as the online test does.
            return Admin(store, "UpdateActivityAwardsModel", new { ActivityAwardsModel = new { ActivityId = activityId, PrizeLevel = level, Probability = probability, PrizeId = prizeId, PrizeType = level == 0 ? (int?)null : 1, AwardTitle = title, PrizesNumber = number, ActivityAwardsType = awardsType } });
        }

        private JObject GoOnline(Store store, string activityId, string title)
        {
            // Goes online through the fat-model update with OnLineMark 1, repeating the raffle's
            // dates and entry picture alongside.
            return Admin(store, "UpdateRaffleActivityFatModel", new { ResRaffleActivityFatModel = new { RaffleActivityModel = new { ActivityId = activityId, Title = title, StartDate = Day(-1), EndDate = Day(10), RedemptionEndDate = Day(20), DrawEntry = "entry-" + title + ".png", StyleMainId = "2", OnLineMark = 1 } } });
        }

        /// <summary>
        /// An online raffle whose first award (level 1, probability 100%) is drawn every time while its prizes last,
        /// then the "thank you" award; a consumer of the store; returns the activity id.
        /// </summary>
        private string OnlineRaffle(Store store, string title, string consumer, int prizes = 10, int? awardsType = null)
        {
            // A level-1 award at 100 and a thank-you award at 0 make exactly 100 percent, which
            // going online requires, and the level-1 award then wins every draw while its prizes
            // last.
            string activityId = NewRaffle(store, title);
            string prizeId = NewPrize(store, title + "奖品");
            Assert.Equal("操作成功！", (string)SaveAward(store, activityId, 1, 100, prizeId, title + "金豆", prizes, awardsType)["Msg"]);
            Assert.Equal("操作成功！", (string)SaveAward(store, activityId, 0, 0)["Msg"]);
            Assert.Equal("保存成功", (string)GoOnline(store, activityId, title)["Msg"]);
            // Mobile is 139 followed by the consumer id's length: wx-draw-1 has 9 characters,
            // giving 1399.
            Insert("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "CM-" + consumer, CustomerId = store.CustomerId, OpenId = consumer, NickName = "顾客" + consumer, Mobile = "139" + consumer.Length, CreateDate = DateTime.Now });
            return activityId;
        }

        private void Clerk(Store store, string clerkId, string wechatId)
        {
            // A clerk is matched to a request by WechatId, which the tests pass as UniqueId.
            Insert("TJ_WisdomStore_CustomerClerk", new { CustomerClerkId = clerkId, CustomerId = store.CustomerId, ClerkName = "顾问" + clerkId, Mobile = "13800000000", WechatId = wechatId, EnabledMark = 1, CreateDate = DateTime.Now });
        }

        private void MiniProgram(Store store)
        {
            // The app and skin rows give the store an address and a service phone. The redemption
            // answer joins the four address parts into 浙江杭州西湖区文三路1号 and takes the phone from
            // ValueB.
            Insert("TJ_WeChat_APPMain", new { APPMainId = "APP-" + store.CustomerId, CustomerId = store.CustomerId, AppId = "wx" + store.CustomerId, AppSecret = "secret-" + store.CustomerId, NickName = "金店小程序", Source = 1, Enable = 1 });
            Insert("TJ_WisdomStore_CommonAPPSkin", new { APPSkinId = "SKIN-" + store.CustomerId, SkinName = "门店皮肤", IsDefault = 0, CreateDate = DateTime.Now });
            Insert("TJ_WisdomStore_CommonAPPSkinLink", new { APPSkinLinkId = "LINK-" + store.CustomerId, APPSkinId = "SKIN-" + store.CustomerId, CustomerId = store.CustomerId, CreateDate = DateTime.Now });
            Insert("TJ_WisdomStore_CommonAPPSkinDetail", new { APPSkinDetailId = "SD1-" + store.CustomerId, APPSkinId = "SKIN-" + store.CustomerId, ScenesId = "StoreAddressInfo", ValueA = "浙江", ValueB = "杭州", ValueC = "西湖区", ValueD = "文三路1号", SortCode = 1 });
            Insert("TJ_WisdomStore_CommonAPPSkinDetail", new { APPSkinDetailId = "SD2-" + store.CustomerId, APPSkinId = "SKIN-" + store.CustomerId, ScenesId = "CustomerServiceInfo", ValueB = "400-800-1234", SortCode = 2 });
        }
        #endregion

        #region 抽奖活动、奖品、奖项、任务
        [Fact]
        public void AddRaffleActivityModel_SavesTheActivityWithTheSystemTasksCopiedToIt()
        {
            var store = LogIn("act-add");
            string id = NewRaffle(store, "新春抽奖");
            var fat = Admin(store, "GetRaffleActivityFatModel", new { ActivityId = id })["Data"];
            Assert.Equal("新春抽奖", (string)fat["RaffleActivityModel"]["Title"]);
            Assert.Equal(0, (int)fat["RaffleActivityModel"]["OnLineMark"]);
            // Copied tasks are expected in the order share, then order.
            Assert.Equal(new[] { "14157DC5", "E6EA99BF" }, fat["ActivityTaskModels"].Select(t => (string)t["TaskNo"]).ToArray());
            // Each copy is bound to the new activity's id.
            Assert.All(fat["ActivityTaskModels"], t => Assert.Equal(id, (string)t["ActivityId"]));
        }

        [Fact]
        public void AddRaffleActivityModel_RefusesAnEndBeforeTheStart()
        {
            var store = LogIn("act-add2");
            // An end date before the start date is refused.
            var res = Admin(store, "AddRaffleActivityModel", new { RaffleActivityModel = new { Title = "倒序", StartDate = Day(5), EndDate = Day(1), RedemptionEndDate = Day(9) } });
            Assert.Equal("请输入有效的活动期限!", (string)res["Msg"]);
        }

        [Fact]
        public void GetRaffleActivityModelList_PagesTheStoresActivities()
        {
            var store = LogIn("act-list");
            NewRaffle(store, "一月");
            NewRaffle(store, "二月");
            NewRaffle(store, "三月");
            var res = Admin(store, "GetRaffleActivityModelList", new { Pagination = new { Page = 1, Rows = 2 } });
            // RecordCount is the store's total of 3, while a page of 2 rows holds 2.
            Assert.Equal(3, (int)res["RecordCount"]);
            Assert.Equal(2, res["Data"].Count());
        }

        [Fact]
        public void GetRaffleActivityFatModel_AnswersTheActivityWithItsAwardsInOrder()
        {
            var store = LogIn("act-fat");
            string id = NewRaffle(store, "周年庆");
            string prize = NewPrize(store, "手镯");
            SaveAward(store, id, 1, 10, prize, "一等奖手镯");
            SaveAward(store, id, 0, 90);
            var fat = Admin(store, "GetRaffleActivityFatModel", new { ActivityId = id })["Data"];
            // The thank-you award answers the default title 谢谢参与 though none was sent, and comes
            // after the level-1 award.
            Assert.Equal(new[] { "一等奖手镯", "谢谢参与" }, fat["ActivityAwardsModels"].Select(t => (string)t["AwardTitle"]).ToArray());
        }

        [Fact]
        public void UpdateRaffleActivityFatModel_PutsTheActivityOnlineOnlyWhenTheAwardsMakeAHundredPercent()
        {
            var store = LogIn("act-online");
            string id = NewRaffle(store, "上线");
            string prize = NewPrize(store, "吊坠");
            SaveAward(store, id, 1, 30, prize, "吊坠");
            // Going online is refused first because the thank-you award is missing, then because
            // 30 + 60 makes only 90 percent. Raising the thank-you award to 70 makes 100, and then
            // it succeeds.
            Assert.Equal("活动奖项必须包含[谢谢参与]奖项！", (string)GoOnline(store, id, "上线")["Msg"]);
            SaveAward(store, id, 0, 60);
            Assert.Equal("活动奖项总概率值应为100%！", (string)GoOnline(store, id, "上线")["Msg"]);
            var awards = Admin(store, "GetActivityAwardsList", new { ActivityId = id })["Data"];
            string thanks = (string)awards.First(t => (int)t["PrizeLevel"] == 0)["AwardId"];
            Assert.Equal("操作成功！", (string)Admin(store, "UpdateActivityAwardsModel", new { ActivityAwardsModel = new { AwardId = thanks, ActivityId = id, PrizeLevel = 0, Probability = 70 } })["Msg"]);
            Assert.Equal("保存成功", (string)GoOnline(store, id, "上线")["Msg"]);
            Assert.Equal(1, (int)Admin(store, "GetRaffleActivityFatModel", new { ActivityId = id })["Data"]["RaffleActivityModel"]["OnLineMark"]);
            // Once the raffle is online, no award can be added.
            Assert.Equal("活动已上线，无法修改!", (string)SaveAward(store, id, 2, 0, prize, "二等奖")["Msg"]);
        }

        [Fact]
        public void UpdateActivityPrizeModel_SavesAPrizeAndGivesACouponTheDefaultPicture()
        {
            var store = LogIn("act-prize");
            // A prize of type 11 saved without a picture gets the default award picture.
            Assert.Equal("操作成功！", (string)Admin(store, "UpdateActivityPrizeModel", new { ActivityPrizeModel = new { PrizeName = "满减券", PrizeType = 11 } })["Msg"]);
            var prize = Admin(store, "GetActivityPrizeList", new { })["Data"].Single();
            Assert.Equal("满减券", (string)prize["PrizeName"]);
            Assert.Equal("/Content/images/activity/award-default.png", (string)prize["CoverPicture"]);
            // PrizeType is required.
            Assert.Equal("奖品类型不能为空！", (string)Admin(store, "UpdateActivityPrizeModel", new { ActivityPrizeModel = new { PrizeName = "无类型" } })["Msg"]);
        }

        [Fact]
        public void GetActivityPrizeList_ListsTheStoresEnabledPrizes()
        {
            var store = LogIn("act-prizes");
            NewPrize(store, "戒指");
            NewPrize(store, "耳钉");
            // Another store's prize stays out of this store's list.
            var other = LogIn("act-prizes-other");
            NewPrize(other, "别家的");
            var list = Admin(store, "GetActivityPrizeList", new { })["Data"];
            Assert.Equal(new[] { "戒指", "耳钉" }, list.Select(t => (string)t["PrizeName"]).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void GetActivityPrizeModel_AnswersThePrize()
        {
            var store = LogIn("act-prizemodel");
            string id = NewPrize(store, "项链");
            Assert.Equal("项链", (string)Admin(store, "GetActivityPrizeModel", new { PrizeId = id })["Data"]["PrizeName"]);
            Assert.Equal("奖品ID不能为空！", (string)Admin(store, "GetActivityPrizeModel", new { })["Msg"]);
        }

        [Fact]
        public void GetFilteredPrizes_AnswersOnlyThePrizesOfTheCouponType()
        {
            var store = LogIn("act-filter");
            NewPrize(store, "实物奖");
            NewPrize(store, "代金券", 11);
            var list = Admin(store, "GetFilteredPrizes", new { PrizeType = 11 })["Data"];
            Assert.Equal("代金券", (string)list.Single()["PrizeName"]);
            Assert.Equal("请先选择奖品类别!", (string)Admin(store, "GetFilteredPrizes", new { })["Msg"]);
        }

        [Fact]
        public void UpdateActivityPrizeList_SavesEveryPrizeOfTheList()
        {
            var store = LogIn("act-prizelist");
            string a = NewPrize(store, "甲");
            string b = NewPrize(store, "乙");
            // Rows with a PrizeId are renamed in place; the row without one is added as a new
            // prize.
            var res = Admin(store, "UpdateActivityPrizeList", new { ActivityPrizeModels = new object[] { new { PrizeId = a, PrizeName = "甲改" }, new { PrizeId = b, PrizeName = "乙改" }, new { PrizeName = "丙", PrizeType = 1 } } });
            Assert.Equal("操作成功！", (string)res["Msg"]);
            var names = Admin(store, "GetActivityPrizeList", new { })["Data"].Select(t => (string)t["PrizeName"]).OrderBy(t => t).ToArray();
            Assert.Equal(new[] { "丙", "乙改", "甲改" }, names);
        }

        [Fact]
        public void DeleteActivityPrizeModel_DisablesThePrizeUnlessAnOnlineActivityUsesIt()
        {
            var store = LogIn("act-prizedel");
            string loose = NewPrize(store, "闲置");
            Assert.Equal("操作成功！", (string)Admin(store, "DeleteActivityPrizeModel", new { ActivityPrizeModel = new { PrizeId = loose } })["Msg"]);
            // Data can be null when the list is empty, hence the empty JArray.
            Assert.DoesNotContain(Admin(store, "GetActivityPrizeList", new { })["Data"] ?? new JArray(), t => (string)t["PrizeId"] == loose);

            // The online raffle's prize, 在用奖品, is in use and may not be deleted.
            OnlineRaffle(store, "在用", "wx-del");
            string used = (string)Admin(store, "GetActivityPrizeList", new { })["Data"].First(t => (string)t["PrizeName"] == "在用奖品")["PrizeId"];
            Assert.Equal("此奖品已在活动使用，请等活动下线再删除该奖品！", (string)Admin(store, "DeleteActivityPrizeModel", new { ActivityPrizeModel = new { PrizeId = used } })["Msg"]);
        }

        [Fact]
        public void UpdateActivityAwardsModel_RefusesProbabilitiesOverAHundredPercent()
        {
            var store = LogIn("act-award");
            string id = NewRaffle(store, "奖项");
            string prize = NewPrize(store, "金条");
            Assert.Equal("操作成功！", (string)SaveAward(store, id, 1, 60, prize, "金条")["Msg"]);
            // 60 + 50 = 110 percent is refused, and a level 2 award without a prize is refused.
            // The thank-you award at 40 then brings the total to exactly 100.
            Assert.Equal("活动奖项概率总值不能超出100%！", (string)SaveAward(store, id, 2, 50, prize, "金条2")["Msg"]);
            Assert.Equal("奖品不能为空！", (string)SaveAward(store, id, 2, 10)["Msg"]);
            var thanks = SaveAward(store, id, 0, 40);
            Assert.Equal("操作成功！", (string)thanks["Msg"]);
            var award = Admin(store, "GetActivityAwardsList", new { ActivityId = id })["Data"].First(t => (int)t["PrizeLevel"] == 0);
            // The thank-you award is stored with PrizeCategory 3 and 99999 prizes, not the 10 that
            // SaveAward sent.
            Assert.Equal(3, (int)award["PrizeCategory"]);
            Assert.Equal(99999, (int)award["PrizesNumber"]);
        }

        [Fact]
        public void GetActivityAwardsList_ListsTheActivitysAwards()
        {
            var store = LogIn("act-awards");
            string id = NewRaffle(store, "奖项列表");
            string prize = NewPrize(store, "银镯");
            SaveAward(store, id, 1, 20, prize, "银镯");
            SaveAward(store, id, 0, 80);
            var res = Admin(store, "GetActivityAwardsList", new { ActivityId = id });
            Assert.Equal(2, (int)res["RecordCount"]);
            // Awards are numbered 1 and 2 in the order they were saved.
            Assert.Equal(new[] { 1, 2 }, res["Data"].Select(t => (int)t["SortCode"]).ToArray());
        }

        [Fact]
        public void GetActivityAwardsModel_AnswersTheAward()
        {
            var store = LogIn("act-awardmodel");
            string id = NewRaffle(store, "奖项详情");
            SaveAward(store, id, 1, 25, NewPrize(store, "金豆"), "金豆一袋");
            string awardId = (string)Admin(store, "GetActivityAwardsList", new { ActivityId = id })["Data"][0]["AwardId"];
            var award = Admin(store, "GetActivityAwardsModel", new { AwardId = awardId })["Data"];
            Assert.Equal("金豆一袋", (string)award["AwardTitle"]);
            Assert.Equal(25m, (decimal)award["Probability"]);
        }

        [Fact]
        public void GetRemainingProbability_AnswersAHundredLessTheOtherAwards()
        {
            var store = LogIn("act-remain");
            string id = NewRaffle(store, "剩余概率");
            // With no awards, 100 remains. After a 35 percent award, 65 remains. Passing that
            // award's own id leaves it out of the sum, giving 100 again, which is what an edit of
            // that award may use.
            Assert.Equal(100m, (decimal)Admin(store, "GetRemainingProbability", new { ActivityId = id })["Data"]);
            SaveAward(store, id, 1, 35, NewPrize(store, "耳环"), "耳环");
            string awardId = (string)Admin(store, "GetActivityAwardsList", new { ActivityId = id })["Data"][0]["AwardId"];
            Assert.Equal(65m, (decimal)Admin(store, "GetRemainingProbability", new { ActivityId = id })["Data"]);
            Assert.Equal(100m, (decimal)Admin(store, "GetRemainingProbability", new { ActivityId = id, AwardId = awardId })["Data"]);
        }

        [Fact]
        public void UpdateActivityTaskModel_AddsAndChangesATask()
        {
            var store = LogIn("act-task");
            string id = NewRaffle(store, "任务");
            var res = Admin(store, "UpdateActivityTaskModel", new { ResActivityTaskModel = new { ActivityId = id, TaskNo = "SIGNIN01", TaskTitle = "签到", TotalMaxCount = 5, EnabledMark = 1 } });
            Assert.Equal("操作成功！", (string)res["Msg"]);
            var task = Admin(store, "GetActivityTaskList", new { ActivityId = id })["Data"].Single(t => (string)t["TaskNo"] == "SIGNIN01");
            Assert.Equal(5, (int)task["TotalMaxCount"]);
            // A negative TotalMaxCount is refused.
            Assert.Equal("活动可参与次数不能小于0！", (string)Admin(store, "UpdateActivityTaskModel", new { ResActivityTaskModel = new { ActivityId = id, TaskNo = "X", TotalMaxCount = -1, EnabledMark = 0 } })["Msg"]);
        }

        [Fact]
        public void GetActivityTaskList_ListsTheActivitysTasks()
        {
            var store = LogIn("act-tasks");
            string id = NewRaffle(store, "任务列表");
            var res = Admin(store, "GetActivityTaskList", new { ActivityId = id });
            Assert.Equal(2, (int)res["RecordCount"]);
            // The copies are not system tasks, though the seeded rows they come from have
            // SystemMark 1.
            Assert.All(res["Data"], t => Assert.Equal(0, (int)t["SystemMark"]));
        }

        [Fact]
        public void GetActivityTaskModel_AnswersTheStoresTaskOrTheSystemTaskByNumber()
        {
            var store = LogIn("act-taskmodel");
            string id = NewRaffle(store, "任务详情");
            string taskId = (string)Admin(store, "GetActivityTaskList", new { ActivityId = id })["Data"].First(t => (string)t["TaskNo"] == "E6EA99BF")["TaskId"];
            Assert.Equal(id, (string)Admin(store, "GetActivityTaskModel", new { TaskId = taskId })["Data"]["ActivityId"]);
            var system = Admin(store, "GetActivityTaskModel", new { TaskNo = "14157DC5" })["Data"];
            Assert.Equal("分享", (string)system["TaskTitle"]);
            // A system task asked for by TaskNo comes back with an empty TaskId.
            Assert.Equal("", (string)system["TaskId"]);
        }
        #endregion

        #region 消费者参与抽奖
        [Fact]
        public void ParticipateActivity_DrawsByTheProbabilitiesAndCountsAgainstTheAllowedDraws()
        {
            var store = LogIn("act-draw");
            string id = OnlineRaffle(store, "幸运", "wx-draw-1");
            string prizeAward = (string)Admin(store, "GetActivityAwardsList", new { ActivityId = id })["Data"].First(t => (int)t["PrizeLevel"] == 1)["AwardId"];

            var first = Mini(store, "ParticipateActivity", new { ActivityId = id, UniqueId = "wx-draw-1" });
            // Data is the drawn award's id, and the message names the level and the award title.
            Assert.Equal(prizeAward, (string)first["Data"]);
            Assert.Equal("恭喜抽中一等奖\n获得 幸运金豆", (string)first["Msg"]);
            // 无任务完成时只有1次抽奖机会
            var second = Mini(store, "ParticipateActivity", new { ActivityId = id, UniqueId = "wx-draw-1" });
            // With no task done the consumer has one draw, which the first call used up.
            Assert.Equal("您的抽奖次数已用完，快去做任务吧！", (string)second["Msg"]);
        }

        [Fact]
        public void ParticipateActivity_GivesTheThankYouAwardWhenThePrizesAreGone()
        {
            var store = LogIn("act-draw2");
            // There is only one prize. wx-draw-3 draws it first, so wx-draw-2's draw falls back to
            // the thank-you award and leaves no redemption log.
            string id = OnlineRaffle(store, "限量", "wx-draw-2", prizes: 1);
            Insert("TJ_WisdomStore_ClientOrder", new { OrderId = "O-draw2", CustomerId = store.CustomerId, OrderType = 1, ConsumerType = 1, ConsumerMainId = "CM-wx-draw-2", EnabledMark = 1, CreateDate = DateTime.Now });
            Insert("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "CM-wx-draw-3", CustomerId = store.CustomerId, OpenId = "wx-draw-3", NickName = "顾客三", CreateDate = DateTime.Now });
            Assert.Equal("恭喜抽中一等奖\n获得 限量金豆", (string)Mini(store, "ParticipateActivity", new { ActivityId = id, UniqueId = "wx-draw-3" })["Msg"]);
            // 奖品已抽完：改为谢谢参与，不生成兑奖记录
            var res = Mini(store, "ParticipateActivity", new { ActivityId = id, UniqueId = "wx-draw-2" });
            string thanks = (string)Admin(store, "GetActivityAwardsList", new { ActivityId = id })["Data"].First(t => (int)t["PrizeLevel"] == 0)["AwardId"];
            Assert.Equal(thanks, (string)res["Data"]);
            Assert.Equal("你和奖品就差那么一点点\n再接再励", (string)res["Msg"]);
            Assert.Empty(Mini(store, "GetConsumerRedemptionLogList", new { UniqueId = "wx-draw-2" })["Data"]);
        }

        [Fact]
        public void ParticipateActivity_RefusesAnActivityNotOnline()
        {
            var store = LogIn("act-draw4");
            string id = NewRaffle(store, "未上线");
            // A raffle that never went online is refused, and so is a request without UniqueId.
            Assert.Equal("活动已失效!", (string)Mini(store, "ParticipateActivity", new { ActivityId = id, UniqueId = "wx-x" })["Msg"]);
            Assert.Equal("请先完成微信授权!", (string)Mini(store, "ParticipateActivity", new { ActivityId = id })["Msg"]);
        }

        [Fact]
        public void GetDrawsNum_CountsOneDrawPlusTheTasksDoneLessTheDrawsMade()
        {
            var store = LogIn("act-drawsnum");
            string id = OnlineRaffle(store, "次数", "wx-num");
            // One draw before any task is done.
            Assert.Equal(1, (int)Mini(store, "GetDrawsNum", new { ActivityId = id, UniqueId = "wx-num" })["Data"]);
            Insert("TJ_WisdomStore_ClientOrder", new { OrderId = "O-num-1", CustomerId = store.CustomerId, OrderType = 1, ConsumerType = 1, ConsumerMainId = "CM-wx-num", EnabledMark = 1, CreateDate = DateTime.Now });
            Insert("TJ_WisdomStore_ConsumerShareLog", new { ShareLogId = "S-num-1", CustomerId = store.CustomerId, ConsumerId = "CM-wx-num", ConsumerType = 1, CreateDate = DateTime.Now });
            Mini(store, "ParticipateActivity", new { ActivityId = id, UniqueId = "wx-num" });
            // 1 + 下单1次 + 分享1次 - 已抽1次
            Assert.Equal(2, (int)Mini(store, "GetDrawsNum", new { ActivityId = id, UniqueId = "wx-num" })["Data"]);
        }

        [Fact]
        public void GetConsumserActivityTaskList_CountsTheConsumersOrdersAndSharesUpToEachTasksLimit()
        {
            var store = LogIn("act-ctask");
            string id = OnlineRaffle(store, "任务进度", "wx-ctask");
            // Five orders against a cap of 3 count as 3; the single share counts as 1.
            for (int i = 0; i < 5; i++)
            {
                Insert("TJ_WisdomStore_ClientOrder", new { OrderId = "O-ctask-" + i, CustomerId = store.CustomerId, OrderType = 1, ConsumerType = 1, ConsumerMainId = "CM-wx-ctask", EnabledMark = 1, CreateDate = DateTime.Now });
            }
            Insert("TJ_WisdomStore_ConsumerShareLog", new { ShareLogId = "S-ctask-1", CustomerId = store.CustomerId, ConsumerId = "CM-wx-ctask", ConsumerType = 1, CreateDate = DateTime.Now });
            var tasks = Mini(store, "GetConsumserActivityTaskList", new { ActivityId = id, UniqueId = "wx-ctask" })["Data"];
            Assert.Equal(1, (int)tasks.Single(t => (string)t["TaskNo"] == "14157DC5")["AwardCount"]);
            Assert.Equal(3, (int)tasks.Single(t => (string)t["TaskNo"] == "E6EA99BF")["AwardCount"]);
        }

        [Fact]
        public void GetActivityConsumerList_AnswersTheStoresConsumerOfTheWeChatId()
        {
            var store = LogIn("act-consumers");
            Insert("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "CM-c1", CustomerId = store.CustomerId, OpenId = "wx-c1", NickName = "甲", CreateDate = DateTime.Now });
            Insert("TJ_WisdomStore_ConsumerMain", new { ConsumerMainId = "CM-c2", CustomerId = store.CustomerId, OpenId = "wx-c2", NickName = "乙", CreateDate = DateTime.Now });
            // Only the consumer whose OpenId matches UniqueId is answered, not the store's other
            // consumer.
            var res = Mini(store, "GetActivityConsumerList", new { UniqueId = "wx-c1", Pagination = new { Page = 1, Rows = 10 } });
            Assert.Equal("甲", (string)res["Data"].Single()["NickName"]);
            Assert.Equal("请先获取微信授权!", (string)Mini(store, "GetActivityConsumerList", new { })["Msg"]);
        }

        [Fact]
        public void GetCurrRaffleActivityDrawEntry_AnswersTheActivitysEntryPicture()
        {
            var store = LogIn("act-entry");
            string id = OnlineRaffle(store, "入口", "wx-entry");
            Assert.Equal("entry-入口.png", (string)Mini(store, "GetCurrRaffleActivityDrawEntry", new { ActivityId = id, UniqueId = "wx-entry" })["Data"]);
            // The management app is refused the entry picture.
            Assert.Equal("请在小程序上重新获取！", (string)Admin(store, "GetCurrRaffleActivityDrawEntry", new { ActivityId = id })["Msg"]);
        }

        [Fact]
        public void GetCurrRaffleActivityFatModel_AnswersTheOnlineActivityToTheConsumer()
        {
            var store = LogIn("act-curr");
            string id = OnlineRaffle(store, "当前活动", "wx-curr");
            var fat = Mini(store, "GetCurrRaffleActivityFatModel", new { ActivityId = id, UniqueId = "wx-curr" })["Data"];
            Assert.Equal("当前活动", (string)fat["RaffleActivityModel"]["Title"]);
            Assert.Equal(2, fat["ActivityAwardsModels"].Count());
            Assert.Equal("请先完成微信授权!", (string)Mini(store, "GetCurrRaffleActivityFatModel", new { ActivityId = id })["Msg"]);
            // 不传活动时取门店上线中的活动
            Assert.Equal(id, (string)Mini(store, "GetCurrRaffleActivityFatModel", new { UniqueId = "wx-curr" })["Data"]["RaffleActivityModel"]["ActivityId"]);
        }

        [Fact]
        public void GetResStoreRaffleActivityModel_AnswersTheScreensRulesWithThePrizesAndTheServicePhone()
        {
            var store = LogIn("act-screen");
            MiniProgram(store);
            // The level-1 award is saved with awards type 2.
            string id = OnlineRaffle(store, "大屏", "wx-screen", awardsType: 2);
            var data = Screen(store, "GetResStoreRaffleActivityModel", new { ActivityId = id })["Data"];
            // The background colour #f45a24 comes from none of the rows seeded here.
            Assert.Equal("#f45a24", (string)data["BackgroundColor"]);
            Assert.StartsWith("/Upload/WxMiniCode/CEact-screen_", (string)data["WxAttachPosition"]["Url"]);
            var items = data["ContentAttachPositionBean"]["AttachItems"];
            // Item 1 names the award followed by a bracketed detail, and item 2 carries the
            // service phone from the MiniProgram skin.
            Assert.Contains("大屏金豆（", (string)items[1]["ItemContent"]);
            Assert.Contains("400-800-1234", (string)items[2]["ItemContent"]);
            Assert.Equal("请在智慧金店大屏上重新获取!", (string)Mini(store, "GetResStoreRaffleActivityModel", new { ActivityId = id })["Msg"]);
        }
        #endregion

        #region 核销与兑奖
        [Fact]
        public void SaveVerifyClerkConfigList_GivesTheListedClerksTheRightAndTakesItFromTheOthers()
        {
            var store = LogIn("act-verify");
            Clerk(store, "K1", "wx-k1");
            Clerk(store, "K2", "wx-k2");
            // Saving K1 and K2, then K2 alone, takes the right from K1, so only K2's config
            // remains.
            Assert.Equal("操作成功！", (string)Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "K1", "K2" } })["Msg"]);
            Assert.Equal("操作成功！", (string)Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "K2" } })["Msg"]);
            var configs = Admin(store, "GetVerifyClerkConfigList", new { })["Data"];
            Assert.Equal("K2", (string)configs.Single()["CustomerClerkId"]);
        }

        [Fact]
        public void GetVerifyClerkConfigList_ListsTheStoresConfigs()
        {
            var store = LogIn("act-vlist");
            Clerk(store, "L1", "wx-l1");
            Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "L1" } });
            var res = Admin(store, "GetVerifyClerkConfigList", new { });
            Assert.Equal(1, (int)res["RecordCount"]);
            Assert.Equal(1, (int)res["Data"][0]["EnabledMark"]);
        }

        [Fact]
        public void GetVerifyClerkList_MarksWhichClerksMayRedeem()
        {
            var store = LogIn("act-vclerks");
            Clerk(store, "M1", "wx-m1");
            Clerk(store, "M2", "wx-m2");
            Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "M2" } });
            var clerks = Admin(store, "GetVerifyClerkList", new { })["Data"];
            // Every clerk of the store is listed, with EnabledMark 1 only for those holding the
            // right.
            Assert.Equal(0, (int)clerks.Single(t => (string)t["CustomerClerkId"] == "M1")["EnabledMark"]);
            Assert.Equal(1, (int)clerks.Single(t => (string)t["CustomerClerkId"] == "M2")["EnabledMark"]);
            // A store with no clerk configs gets this message instead of a list.
            Assert.Equal("请先完成顾问配置！", (string)Admin(LogIn("act-vclerks-none"), "GetVerifyClerkList", new { })["Msg"]);
        }

        [Fact]
        public void GetVerifyClerkConfigModel_AnswersTheConfig()
        {
            var store = LogIn("act-vmodel");
            Clerk(store, "N1", "wx-n1");
            Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "N1" } });
            string configId = (string)Admin(store, "GetVerifyClerkConfigList", new { })["Data"][0]["VerifyClerkConfigId"];
            Assert.Equal("N1", (string)Admin(store, "GetVerifyClerkConfigModel", new { VerifyClerkConfigId = configId })["Data"]["CustomerClerkId"]);
            Assert.Equal("配置ID不能为空！", (string)Admin(store, "GetVerifyClerkConfigModel", new { })["Msg"]);
        }

        [Fact]
        public void SaveVerifyClerkConfig_SavesOneConfig()
        {
            var store = LogIn("act-vsave");
            Clerk(store, "P1", "wx-p1");
            // Saving a single config is enough for the clerk's WeChat id to get mark 1; an empty
            // request is refused.
            Assert.Equal("操作成功！", (string)Admin(store, "SaveVerifyClerkConfig", new { ResVerifyClerkConfigModel = new { CustomerClerkId = "P1", EnabledMark = 1 } })["Msg"]);
            Assert.Equal(1, (int)Mini(store, "GetVerifyClerkMark", new { UniqueId = "wx-p1" })["Data"]);
            Assert.Equal("核销权限配置参数异常！", (string)Admin(store, "SaveVerifyClerkConfig", new { })["Msg"]);
        }

        [Fact]
        public void GetVerifyClerkMark_IsOneOnlyForAClerkWithTheRight()
        {
            var store = LogIn("act-vmark");
            Clerk(store, "Q1", "wx-q1");
            Clerk(store, "Q2", "wx-q2");
            Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "Q1" } });
            // A clerk with the right gets 1. A clerk without it gets 0 and a message. An unknown
            // WeChat id is not a clerk at all.
            Assert.Equal(1, (int)Mini(store, "GetVerifyClerkMark", new { UniqueId = "wx-q1" })["Data"]);
            var other = Mini(store, "GetVerifyClerkMark", new { UniqueId = "wx-q2" });
            Assert.Equal(0, (int)other["Data"]);
            Assert.Equal("该顾问无核销权限！", (string)other["Msg"]);
            Assert.Equal("用户非顾问！", (string)Mini(store, "GetVerifyClerkMark", new { UniqueId = "wx-nobody" })["Msg"]);
        }

        /// <summary>
        /// A consumer who won the first award of an online raffle, and a clerk with the right to redeem; returns the redemption code.
        /// </summary>
        private string WonPrize(Store store, string name, out string activityId)
        {
            // MiniProgram comes first so the redemption answers have an address. The single draw
            // at 100 percent always wins, so exactly one redemption log exists.
            MiniProgram(store);
            activityId = OnlineRaffle(store, name, "wx-" + name);
            Clerk(store, "KC-" + name, "wx-clerk-" + name);
            Admin(store, "SaveVerifyClerkConfigList", new { CustomerClerkIds = new[] { "KC-" + name } });
            Mini(store, "ParticipateActivity", new { ActivityId = activityId, UniqueId = "wx-" + name });
            return (string)Mini(store, "GetConsumerRedemptionLogList", new { UniqueId = "wx-" + name })["Data"].Single()["RedemptionNo"];
        }

        [Fact]
        public void GetConsumerRedemptionLogList_ListsTheConsumersWonPrizes()
        {
            var store = LogIn("act-clog");
            string no = WonPrize(store, "clog", out string id);
            var log = Mini(store, "GetConsumerRedemptionLogList", new { UniqueId = "wx-clog", Pagination = new { Page = 1, Rows = 10 } })["Data"].Single();
            Assert.Equal(no, (string)log["RedemptionNo"]);
            Assert.Equal("clog金豆", (string)log["AwardTitle"]);
            // PrizeStatus 0 means not yet redeemed; other tests see 1 after redemption and 2 after
            // a refused late attempt.
            Assert.Equal(0, (int)log["PrizeStatus"]);
        }

        [Fact]
        public void GetConsumerRedemptionModel_AnswersThePrizeWithTheStoresAddress()
        {
            var store = LogIn("act-cmodel");
            string no = WonPrize(store, "cmodel", out string id);
            var data = Mini(store, "GetConsumerRedemptionModel", new { UniqueId = "wx-cmodel", RedemptionNo = no })["Data"];
            Assert.Equal("cmodel金豆", (string)data["RedemptionLogModel"]["AwardTitle"]);
            Assert.Equal("浙江杭州西湖区文三路1号", (string)data["AddressInfo"]["Address"]);
            Assert.Equal("400-800-1234", (string)data["AddressInfo"]["Mobile"]);
            Assert.Equal("请求数据不能为空!", (string)Mini(store, "GetConsumerRedemptionModel", new { UniqueId = "wx-cmodel" })["Msg"]);
        }

        [Fact]
        public void GetClerkRedemptionModel_AnswersTheCodesPrizeToTheClerk()
        {
            var store = LogIn("act-kmodel");
            string no = WonPrize(store, "kmodel", out string id);
            var data = Mini(store, "GetClerkRedemptionModel", new { UniqueId = "wx-clerk-kmodel", RedemptionNo = no })["Data"];
            Assert.Equal("kmodel金豆", (string)data["AwardTitle"]);
            Assert.Equal("顾客wx-kmodel", (string)data["NickName"]);
            Assert.Equal("兑奖码无效！", (string)Mini(store, "GetClerkRedemptionModel", new { UniqueId = "wx-clerk-kmodel", RedemptionNo = "NONE" })["Msg"]);
        }

        [Fact]
        public void RedeemPrize_RedeemsOnceAndTheRedemptionLogsShowIt()
        {
            var store = LogIn("act-redeem");
            string no = WonPrize(store, "redeem", out string id);
            // The winner cannot redeem with their own WeChat id; only the clerk can, and only
            // once.
            Assert.Equal("用户非顾问!", (string)Mini(store, "RedeemPrize", new { UniqueId = "wx-redeem", RedemptionNo = no })["Msg"]);
            Assert.Equal("已兑换成功！", (string)Mini(store, "RedeemPrize", new { UniqueId = "wx-clerk-redeem", RedemptionNo = no })["Msg"]);
            Assert.Equal("此奖品已兑换！", (string)Mini(store, "RedeemPrize", new { UniqueId = "wx-clerk-redeem", RedemptionNo = no })["Msg"]);
            // ProcessMark 1 lists redeemed logs, each recording the clerk who redeemed it.
            var log = Admin(store, "GetRedemptionLogList", new { ProcessMark = 1, Pagination = new { Page = 1, Rows = 10 } })["Data"].Single();
            Assert.Equal("KC-redeem", (string)log["CustomerClerkId"]);
            Assert.Equal(1, (int)log["PrizeStatus"]);
        }

        [Fact]
        public void RedeemPrize_RefusesAPrizePastItsRedemptionDate()
        {
            var store = LogIn("act-late");
            string no = WonPrize(store, "late", out string id);
            // Moves the redemption end date to yesterday.
            program.Sql($"UPDATE TJ_StoreActivity_RedemptionLog SET RedemptionEndDate = '{Day(-1)}' WHERE RedemptionNo = '{no}'");
            Assert.Equal("已超过兑奖期限！", (string)Mini(store, "RedeemPrize", new { UniqueId = "wx-clerk-late", RedemptionNo = no })["Msg"]);
            // The refused late redemption leaves the log at PrizeStatus 2.
            Assert.Equal(2, (int)Admin(store, "GetRedemptionLogList", new { })["Data"].Single()["PrizeStatus"]);
        }

        [Fact]
        public void GetClerkRedemptionLogList_ListsWhatTheClerkRedeemed()
        {
            var store = LogIn("act-klog");
            string no = WonPrize(store, "klog", out string id);
            Mini(store, "RedeemPrize", new { UniqueId = "wx-clerk-klog", RedemptionNo = no });
            var logs = Mini(store, "GetClerkRedemptionLogList", new { UniqueId = "wx-clerk-klog", Pagination = new { Page = 1, Rows = 10 } });
            Assert.Equal(no, (string)logs["Data"].Single()["RedemptionNo"]);
            Assert.Equal(1, (int)logs["RecordCount"]);
        }

        [Fact]
        public void GetClerkRedemptionLogList_AnswersEachPageItsOwnLogs()
        {
            var store = LogIn("act-kpage");
            string no = WonPrize(store, "kpage", out string id);
            Mini(store, "RedeemPrize", new { UniqueId = "wx-clerk-kpage", RedemptionNo = no });
            Assert.Equal(no, (string)Mini(store, "GetClerkRedemptionLogList", new { UniqueId = "wx-clerk-kpage", Pagination = new { Page = 1, Rows = 1 } })["Data"].Single()["RedemptionNo"]);
            // With one log and one row per page, page 2 is empty.
            Assert.Empty(Mini(store, "GetClerkRedemptionLogList", new { UniqueId = "wx-clerk-kpage", Pagination = new { Page = 2, Rows = 1 } })["Data"]);
        }

        [Fact]
        public void GetRedemptionLogList_FiltersTheStoresLogsByRedemption()
        {
            var store = LogIn("act-rlist");
            string no = WonPrize(store, "rlist", out string id);
            // ProcessMark 0 lists the unredeemed log, and ProcessMark 1 nothing until a clerk
            // redeems it.
            Assert.Equal(no, (string)Admin(store, "GetRedemptionLogList", new { ProcessMark = 0 })["Data"].Single()["RedemptionNo"]);
            Assert.Empty(Admin(store, "GetRedemptionLogList", new { ProcessMark = 1 })["Data"]);
        }

        [Fact]
        public void GetRedemptionLogModel_AnswersTheLog()
        {
            var store = LogIn("act-rmodel");
            string no = WonPrize(store, "rmodel", out string id);
            string logId = (string)Admin(store, "GetRedemptionLogList", new { })["Data"].Single()["RedemptionLogId"];
            Assert.Equal(no, (string)Admin(store, "GetRedemptionLogModel", new { RedemptionLogId = logId })["Data"]["RedemptionNo"]);
            Assert.Equal("请求数据不能为空!", (string)Admin(store, "GetRedemptionLogModel", new { })["Msg"]);
        }

        [Fact]
        public void GetResAwardRedeemModel_CountsDrawsWinsAndRedemptions()
        {
            var store = LogIn("act-summary");
            string no = WonPrize(store, "summary", out string id);
            Mini(store, "RedeemPrize", new { UniqueId = "wx-clerk-summary", RedemptionNo = no });
            var data = Admin(store, "GetResAwardRedeemModel", new { ActivityId = id })["Data"];
            // One draw, one win, one redemption and none outstanding.
            Assert.Equal(1, (int)data["DrawCount"]);
            Assert.Equal(1, (int)data["WinCount"]);
            Assert.Equal(1, (int)data["RedeemedCount"]);
            Assert.Equal(0, (int)data["UnRedeemedCount"]);
        }
        #endregion

        #region 自建活动
        /// <summary>
        /// Two 足金 products of the store under the platform's price system (商品列表 prices a product only by a price system):
        /// 足金手镯 G001 (cost BangleCost, price BanglePrice) with 5 in stock, 足金吊坠 G002 with none; both plain gold (MainStoneMark 2, 无主石).
        /// </summary>
        private void Products(Store store)
        {
            program.SeedPriceSystem();
            program.SeedProduct("PA-" + store.CustomerId, store.CustomerId, "足金手镯", 1, "G001");
            program.SeedProduct("PB-" + store.CustomerId, store.CustomerId, "足金吊坠", 2, "G002");
            // If SeedProduct already wrote this key, INSERT OR IGNORE keeps its row. The UPDATEs
            // below set the fields either way: both products become plain gold, G001 has 5 in
            // stock and is a minute newer than G002, which has none.
            Insert("TJ_WisdomStore_Product", new { ProductId = "PA-" + store.CustomerId, StockQuantity = 5, MainStoneMark = 2, CreateDate = DateTime.Now });
            program.Sql($"UPDATE TJ_WisdomStore_Product SET MainStoneMark = 2 WHERE ProductId IN ('PA-{store.CustomerId}', 'PB-{store.CustomerId}')");
            program.Sql($"UPDATE TJ_WisdomStore_Product SET StockQuantity = 5, CreateDate = '{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}' WHERE ProductId = 'PA-{store.CustomerId}'");
            program.Sql($"UPDATE TJ_WisdomStore_Product SET StockQuantity = 0, CreateDate = '{DateTime.Now.AddMinutes(-1):yyyy-MM-dd HH:mm:ss.fff}' WHERE ProductId = 'PB-{store.CustomerId}'");
        }

        private string NewCustomActivity(Store store, string title, string color = null)
        {
            // Starts today and ends in 7 days. The custom style lets it save without products,
            // which STYLE-B does not.
            var res = Admin(store, "InsertCustomActivity", new { ActiveChannelId = "CH1", ChannelCode = "1", Title = title, StartDate = Day(0), EndDate = Day(7), StyleMainId = CustomStyle, ActivityColor = color });
            Assert.Equal("操作成功！", (string)res["Msg"]);
            // The id is found by title in the store's list, so titles must differ within a store.
            return (string)Admin(store, "GetCustomActivityList", new { })["Data"].First(t => (string)t["Title"] == title)["SpecialMainId"];
        }

        [Fact]
        public void InsertCustomActivity_SavesTheActivityWithItsStyle()
        {
            var store = LogIn("act-cins");
            string id = NewCustomActivity(store, "七夕", "#abcdef");
            var data = Admin(store, "GetCustomActivity", new { SpecialMainId = id })["Data"];
            Assert.Equal("#abcdef", (string)data["ActivityColor"]);
            // A missing title is refused, and so is a STYLE-B activity sent without products.
            Assert.Equal("活动标题不能为空！", (string)Admin(store, "InsertCustomActivity", new { ActiveChannelId = "CH1", StartDate = Day(0), EndDate = Day(1), StyleMainId = CustomStyle })["Msg"]);
            Assert.Equal("请选择活动商品！", (string)Admin(store, "InsertCustomActivity", new { ActiveChannelId = "CH1", Title = "无商品", StartDate = Day(0), EndDate = Day(1), StyleMainId = "STYLE-B" })["Msg"]);
        }

        [Fact]
        public void GetCustomActivityList_ListsTheStoresCustomActivities()
        {
            var store = LogIn("act-clist");
            NewCustomActivity(store, "端午");
            NewCustomActivity(store, "中秋");
            var titles = Admin(store, "GetCustomActivityList", new { })["Data"].Select(t => (string)t["Title"]).OrderBy(t => t).ToArray();
            Assert.Equal(new[] { "中秋", "端午" }, titles);
        }

        [Fact]
        public void GetCustomActivity_AnswersTheActivityWithTheDefaultColour()
        {
            var store = LogIn("act-cget");
            string id = NewCustomActivity(store, "元宵");
            var data = Admin(store, "GetCustomActivity", new { SpecialMainId = id })["Data"];
            Assert.Equal("元宵", (string)data["Title"]);
            // No colour was sent, so the default #f4f4f4 is answered; an unknown id is refused.
            Assert.Equal("#f4f4f4", (string)data["ActivityColor"]);
            Assert.Equal("活动不存在！", (string)Admin(store, "GetCustomActivity", new { SpecialMainId = "NONE" })["Msg"]);
        }

        [Fact]
        public void UpdateCustomActivity_ChangesTheActivityAndItsProducts()
        {
            var store = LogIn("act-cupd");
            Products(store);
            string id = NewCustomActivity(store, "国庆");
            // Switching to STYLE-B needs products. PA is listed and comes back under its title
            // 足金手镯.
            var res = Admin(store, "UpdateCustomActivity", new { SpecialMainId = id, ActiveChannelId = "CH1", ChannelCode = "1", Title = "国庆黄金周", StartDate = Day(0), EndDate = Day(7), StyleMainId = "STYLE-B", ActivityColor = "#00ff00", Products = new[] { "PA-" + store.CustomerId } });
            Assert.Equal("操作成功！", (string)res["Msg"]);
            var data = Admin(store, "GetCustomActivity", new { SpecialMainId = id })["Data"];
            Assert.Equal("国庆黄金周", (string)data["Title"]);
            Assert.Equal("#00ff00", (string)data["ActivityColor"]);
            Assert.Equal("足金手镯", (string)data["Products"].Single()["Title"]);
            // Reversed dates are refused on update as on insert.
            Assert.Equal("结束时间不能小于开始时间！", (string)Admin(store, "UpdateCustomActivity", new { SpecialMainId = id, ActiveChannelId = "CH1", Title = "倒序", StartDate = Day(3), EndDate = Day(1), StyleMainId = CustomStyle })["Msg"]);
        }

        [Fact]
        public void DeleteCustomActivity_RemovesTheActivity()
        {
            var store = LogIn("act-cdel");
            string id = NewCustomActivity(store, "清明");
            Assert.Equal("删除成功！", (string)Admin(store, "DeleteCustomActivity", new { SpecialMainId = id, ChannelCode = "1" })["Msg"]);
            Assert.Equal("活动不存在！", (string)Admin(store, "GetCustomActivity", new { SpecialMainId = id })["Msg"]);
            // A second delete finds nothing.
            Assert.Equal("活动不存在！", (string)Admin(store, "DeleteCustomActivity", new { SpecialMainId = id })["Msg"]);
        }

        [Fact]
        public void SwitchingActivity_MovesTheExtendedBackgroundIntoTheActivitysStyle()
        {
            var store = LogIn("act-switch");
            // A Style 4 activity keeps its background in StyleExtendJson. SwitchingActivity copies
            // that BackgroundImage into the activity's ActivityBackGroundImg.
            Insert("TJ_WisdomStore_CustomSpecialMain", new { SpecialMainId = "CSM-switch", CustomerId = store.CustomerId, Title = "旧背景", StyleMainId = CustomStyle, Style = 4, MainStoneMark = 1, StyleExtendJson = "[{\"BackgroundImage\":\"bg-switch.png\"}]", EnabledMark = 1, CreateDate = DateTime.Now });
            Assert.True((bool)Admin(store, "SwitchingActivity")["Data"]);
            Assert.Equal("bg-switch.png", (string)Admin(store, "GetCustomActivity", new { SpecialMainId = "CSM-switch" })["Data"]["ActivityBackGroundImg"]);
        }

        [Fact]
        public void GetCustomActivityStyle_ListsTheStylesTheChannelMayUse()
        {
            var store = LogIn("act-cstyle");
            // Channel 3 is not offered the custom style. STYLE-B is answered with CategoryId 11
            // and its ProductDisplay options.
            var styles = Admin(store, "GetCustomActivityStyle", new { ChannelCode = "3" })["Data"];
            Assert.DoesNotContain(styles, t => (string)t["StyleMainId"] == CustomStyle);
            var b = styles.Single(t => (string)t["StyleMainId"] == "STYLE-B");
            Assert.Equal("two", (string)b["CommonStyleParamList"][0]["Key"]);
            Assert.Equal(11, (int)b["CategoryId"]);
            Assert.Contains(Admin(store, "GetCustomActivityStyle", new { ChannelCode = "1" })["Data"], t => (string)t["StyleMainId"] == CustomStyle);
        }
        #endregion

        #region 专题页与活动产品
        private string NewSpecial(Store store, string title)
        {
            // A type 2 page running from yesterday to 5 days on. It starts offline, and its id
            // comes back in Data.SpecialMainId.
            var res = Admin(store, "EditSpecialMainModel", new { Title = title, ActivityType = 2, StartDate = Day(-1), EndDate = Day(5) });
            Assert.Equal("操作成功！", (string)res["Msg"]);
            return (string)res["Data"]["SpecialMainId"];
        }

        // 足金手镯 10 g：成本价 (金价 + 工费 10/g) × 10，售价另加价格体系的 20/g
        private const double BangleCost = (PriceSystem.BaseGoldPrice + 10) * 10;
        /// <summary>
        /// The two differ by 20 per gram over 10 g, so BanglePrice is BangleCost + 200.
        /// </summary>
        private const double BanglePrice = (PriceSystem.BaseGoldPrice + 20 + 10) * 10;

        private string AddConfig(Store store, string specialId, int price = 800)
        {
            // Uses PriceValue 800 unless a price is given, with market price 1200; returns the new
            // config's LimitProductId.
            var res = Admin(store, "AddProductConfig", new[] { new { SpecialMainId = specialId, DataId = "PA-" + store.CustomerId, DataCategory = 1, PriceValue = price, MarketPrice = 1200 } });
            Assert.Equal("添加成功！", (string)res["Msg"]);
            return (string)res["Data"].Single()["LimitProductId"];
        }

        [Fact]
        public void EditSpecialMainModel_CreatesAPageFromTheTemplateAndEditsItsProducts()
        {
            var store = LogIn("act-sedit");
            Products(store);
            string id = NewSpecial(store, "双十一");
            var info = Admin(store, "QureySpecialMainModelInfo", new { SpecialMainId = id })["Data"];
            Assert.Equal("金店限时特惠", (string)info["SubTitle"]);
            Assert.Equal(LimitStyle, (string)info["StyleMainId"]);
            string configId = AddConfig(store, id);
            // With DiscountType 1, PriceValue is the sale price. Cost + 100 is kept as both
            // PriceValue and SellPrice, while cost − 100 is refused as below cost.
            var edit = new { SpecialMainId = id, Title = "双十一", ActivityType = 2, DiscountType = 1, StartDate = Day(-1), EndDate = Day(5), ProductConfigList = new[] { new { LimitProductId = configId, SpecialMainId = id, DataId = "PA-" + store.CustomerId, DataCategory = 1, PriceValue = (int)BangleCost + 100, MarketPrice = 6000 } } };
            Assert.Equal("操作成功！", (string)Admin(store, "EditSpecialMainModel", edit)["Msg"]);
            var config = Admin(store, "QueryProductConfig", new { SpecialMainId = id })["Data"].Single();
            Assert.Equal(BangleCost + 100, (double)config["PriceValue"]);
            Assert.Equal(BangleCost + 100, (double)config["SellPrice"]);
            var cheap = new { SpecialMainId = id, Title = "双十一", ActivityType = 2, DiscountType = 1, StartDate = Day(-1), EndDate = Day(5), ProductConfigList = new[] { new { LimitProductId = configId, SpecialMainId = id, DataId = "PA-" + store.CustomerId, DataCategory = 1, PriceValue = (int)BangleCost - 100, MarketPrice = 6000 } } };
            Assert.Equal("抢购价不能小于成本价！", (string)Admin(store, "EditSpecialMainModel", cheap)["Msg"]);
            // Reversed dates are refused when editing or creating a page.
            Assert.Equal("结束时间不能小于开始时间！", (string)Admin(store, "EditSpecialMainModel", new { Title = "倒序", StartDate = Day(3), EndDate = Day(1) })["Msg"]);
        }

        [Fact]
        public void EditSpecialMainModel_TakesAnAmountOffThatIsBelowTheCostPrice()
        {
            var store = LogIn("act-soff");
            Products(store);
            string id = NewSpecial(store, "立减专题");
            string configId = AddConfig(store, id);
            // The page is made an amount-off page before the edit. SellPrice then becomes
            // BanglePrice − 150, which is BangleCost + 50.
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET DiscountType = 2 WHERE SpecialMainId = '{id}'");
            var edit = new { SpecialMainId = id, Title = "立减专题", ActivityType = 2, DiscountType = 2, StartDate = Day(-1), EndDate = Day(5), ProductConfigList = new[] { new { LimitProductId = configId, SpecialMainId = id, DataId = "PA-" + store.CustomerId, DataCategory = 1, PriceValue = 150, MarketPrice = 6000 } } };
            Assert.Equal("操作成功！", (string)Admin(store, "EditSpecialMainModel", edit)["Msg"]);
            Assert.Equal(BanglePrice - 150, (double)Admin(store, "QueryProductConfig", new { SpecialMainId = id })["Data"].Single()["SellPrice"]);
        }

        [Fact]
        public void QureySpecialMainModelList_PagesTheStoresPagesWithTheirStatus()
        {
            var store = LogIn("act-slist");
            NewSpecial(store, "甲专题");
            string b = NewSpecial(store, "乙专题");
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1 WHERE SpecialMainId = '{b}'");
            var list = Admin(store, "QureySpecialMainModelList", new { ActivityType = 2, Page = new { Page = 1, Rows = 10 } })["Data"];
            // The offline page has status 1, and the enabled page running today has status 2.
            Assert.Equal(1, (int)list.Single(t => (string)t["Title"] == "甲专题")["ActivityStatus"]);
            Assert.Equal(2, (int)list.Single(t => (string)t["Title"] == "乙专题")["ActivityStatus"]);
        }

        [Fact]
        public void QureySpecialMainModelInfo_AnswersThePage()
        {
            var store = LogIn("act-sinfo");
            string id = NewSpecial(store, "周末特惠");
            var info = Admin(store, "QureySpecialMainModelInfo", new { SpecialMainId = id })["Data"];
            Assert.Equal("周末特惠", (string)info["Title"]);
            // A freshly made page, still offline, answers status 5 here.
            Assert.Equal(5, (int)info["ActivityStatus"]);
            Assert.Equal("活动ID不能为空", (string)Admin(store, "QureySpecialMainModelInfo", new { })["Msg"]);
        }

        [Fact]
        public void DeleteSpecialMainModel_HidesThePageFromItsStore()
        {
            var store = LogIn("act-sdel");
            string id = NewSpecial(store, "将删除");
            // Another store cannot find the page to delete it. After the owner deletes it, the
            // store's list is empty.
            Assert.Equal("活动不存在！", (string)Admin(LogIn("act-sdel-other"), "DeleteSpecialMainModel", new { SpecialMainId = id })["Msg"]);
            Assert.Equal("删除成功！", (string)Admin(store, "DeleteSpecialMainModel", new { SpecialMainId = id })["Msg"]);
            Assert.Empty(Admin(store, "QureySpecialMainModelList", new { ActivityType = 2, Page = new { Page = 1, Rows = 10 } })["Data"]);
        }

        [Fact]
        public void AddProductConfig_AddsTheProductsOnceAndOnlyToAnOfflinePage()
        {
            var store = LogIn("act-padd");
            Products(store);
            string id = NewSpecial(store, "配置");
            var res = Admin(store, "AddProductConfig", new[] { new { SpecialMainId = id, DataId = "PA-" + store.CustomerId, DataCategory = 1, PriceValue = 800, MarketPrice = 1200 } });
            var config = res["Data"].Single();
            Assert.Equal("足金手镯", (string)config["Title"]);
            // OriginalPrice is the product's price under the price system.
            Assert.Equal(BanglePrice, (double)config["OriginalPrice"]);
            // Adding the same product again answers no new config.
            Assert.Empty(Admin(store, "AddProductConfig", new[] { new { SpecialMainId = id, DataId = "PA-" + store.CustomerId, DataCategory = 1, PriceValue = 800, MarketPrice = 1200 } })["Data"]);
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1 WHERE SpecialMainId = '{id}'");
            // Once the page is enabled, adding configs is refused.
            Assert.Equal("上线的活动不允许新增配置！", (string)Admin(store, "AddProductConfig", new[] { new { SpecialMainId = id, DataId = "PB-" + store.CustomerId } })["Msg"]);
        }

        [Fact]
        public void QueryProductConfig_PricesTheProductsByThePagesDiscount()
        {
            var store = LogIn("act-pquery");
            Products(store);
            string id = NewSpecial(store, "立减");
            AddConfig(store, id, 150);
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET DiscountType = 2 WHERE SpecialMainId = '{id}'");
            var res = Admin(store, "QueryProductConfig", new { SpecialMainId = id });
            Assert.Equal(1, (int)res["RecordCount"]);
            // Amount off: SellPrice is 150 less than the product's price.
            Assert.Equal(BanglePrice - 150, (double)res["Data"][0]["SellPrice"]);
        }

        [Fact]
        public void DeleteProductConfig_RemovesTheConfigsOfAnOfflinePage()
        {
            var store = LogIn("act-pdel");
            Products(store);
            string id = NewSpecial(store, "删配置");
            string configId = AddConfig(store, id);
            Assert.Equal("删除成功！", (string)Admin(store, "DeleteProductConfig", new { SpecialMainId = id, productList = new[] { configId } })["Msg"]);
            Assert.Empty(Admin(store, "QueryProductConfig", new { SpecialMainId = id })["Data"]);
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1 WHERE SpecialMainId = '{id}'");
            // An enabled page refuses deletes, even of an empty list.
            Assert.Equal("上线的活动不允许删除配置！", (string)Admin(store, "DeleteProductConfig", new { SpecialMainId = id, productList = new string[0] })["Msg"]);
        }

        [Fact]
        public void QueryProducts_ListsTheStoresProductsInStock()
        {
            var store = LogIn("act-products");
            Products(store);
            string id = NewSpecial(store, "选品");
            var res = Admin(store, "QueryProducts", new { SpecialMainId = id, Page = new { Page = 1, Rows = 10 }, ProductSearch = new { } });
            Assert.Equal(1, (int)res["RecordCount"]);
            // G002 has no stock, so only G001 is listed and counted.
            Assert.Equal("G001", (string)res["Data"].Single()["GoodsNo"]);
        }

        [Fact]
        public void IsExistLimitEvent_ListsTheUnfinishedFlashSales()
        {
            var store = LogIn("act-limit");
            string id = NewSpecial(store, "秒杀");
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1 WHERE SpecialMainId = '{id}'");
            var data = Admin(store, "IsExistLimitEvent")["Data"].Single();
            // The enabled page counts as running (status 2) and carries the LimitStyle colour.
            Assert.Equal(2, (int)data["ActivityStatus"]);
            Assert.Equal("#ff0000", (string)data["BackgroundColor"]);
        }

        [Fact]
        public void GetLimitActivityFatModel_AnswersTheRunningFlashSaleWithItsProductsInStock()
        {
            var store = LogIn("act-limitfat");
            Products(store);
            string id = NewSpecial(store, "今日秒杀");
            AddConfig(store, id);
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1, DiscountType = 1 WHERE SpecialMainId = '{id}'");
            var data = Admin(store, "GetLimitActivityFatModel", new { })["Data"];
            Assert.Equal("今日秒杀", (string)data["SpecialMainModel"]["Title"]);
            Assert.Equal("#ff0000", (string)data["SpecialStyleMainModel"]["BackgroundColor"]);
            Assert.Equal(1, (int)data["TotalCount"]);
            // With DiscountType 1, SellPrice is the configured 800, and the one product in stock
            // is counted.
            Assert.Equal(800d, (double)data["ProductInfoList"][0]["SellPrice"]);
        }

        [Fact]
        public void GetLimitActivityFatModel_AnswersTheFlashSaleThatIsAskedFor()
        {
            var store = LogIn("act-limitid");
            string first = NewSpecial(store, "早场秒杀");
            string second = NewSpecial(store, "晚场秒杀");
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1 WHERE SpecialMainId IN ('{first}', '{second}')");
            // With two running flash sales and no id the call still succeeds; given an id, each
            // answers its own page.
            Assert.Equal("获取成功", (string)Admin(store, "GetLimitActivityFatModel", new { })["Msg"]);
            Assert.Equal("早场秒杀", (string)Admin(store, "GetLimitActivityFatModel", new { SpecialMainId = first })["Data"]["SpecialMainModel"]["Title"]);
            Assert.Equal("晚场秒杀", (string)Admin(store, "GetLimitActivityFatModel", new { SpecialMainId = second })["Data"]["SpecialMainModel"]["Title"]);
        }

        [Fact]
        public void QueryProductListToc_AnswersThePagesProductsWithItsStyle()
        {
            var store = LogIn("act-toc");
            Products(store);
            string id = NewSpecial(store, "专享");
            AddConfig(store, id);
            var data = Admin(store, "QueryProductListToc", new { SpecialMainId = id, IsHome = false })["Data"];
            // Title and share title come from the SYSTEM page, and the foreground image comes from
            // the LimitStyle detail row.
            Assert.Equal("金店限时特惠", (string)data["Title"]);
            Assert.Equal("fg.png", (string)data["StyleMainInfo"]["ForegroundImage"]);
            Assert.Equal("快来抢购", (string)data["StyleMainInfo"]["ShareTitle"]);
            Assert.Equal("足金手镯", (string)data["ProductInfoList"].Single()["Title"]);
            // An unknown page id is refused.
            Assert.Equal("活动不存在！", (string)Admin(store, "QueryProductListToc", new { SpecialMainId = "NONE", IsHome = false })["Msg"]);
        }

        [Fact]
        public void IsExistActivity_IsTrueWhileAPageRuns()
        {
            var store = LogIn("act-exist");
            // False while the store has no enabled page, true once one is enabled within its
            // dates.
            Assert.False((bool)Admin(store, "IsExistActivity")["Data"]);
            string id = NewSpecial(store, "进行中");
            program.Sql($"UPDATE TJ_WeChat_SpecialMain SET EnabledMark = 1 WHERE SpecialMainId = '{id}'");
            Assert.True((bool)Admin(store, "IsExistActivity")["Data"]);
        }

        [Fact]
        public void GetCommonStyleParam_FillsTheStylesParamsFromThePage()
        {
            var store = LogIn("act-style");
            string id = NewSpecial(store, "样式页");
            var list = Admin(store, "GetCommonStyleParam", new { SpecialMainId = id })["Data"];
            // ActivityTitle is the page's own title, ShareTitle the SYSTEM page's share title, and
            // ActivityColor the LimitStyle detail colour.
            Assert.Equal("样式页", (string)list.Single(t => (string)t["ParamKey"] == "ActivityTitle")["ParamValues"]);
            Assert.Equal("快来抢购", (string)list.Single(t => (string)t["ParamKey"] == "ShareTitle")["ParamValues"]);
            Assert.Equal("#123456", (string)list.Single(t => (string)t["ParamKey"] == "ActivityColor")["ParamValues"]);
        }

        [Fact]
        public void EditChannelDetailsExpand_OverridesAParamForTheChannel()
        {
            var store = LogIn("act-expand");
            string id = NewSpecial(store, "频道页");
            // The channel rows tie the page to a channel detail, and the ActivityTitle override is
            // saved under that detail.
            Insert("TJ_WisdomStore_ActiveChannels", new { ActiveChannelId = "AC-CD-expand", ChannelCode = "1", CustomerId = store.CustomerId });
            Insert("TJ_WisdomStore_ChannelDetails", new { ChannelDetailId = "CD-expand", ActiveChannelId = "AC-CD-expand", DataId = id });
            var res = Admin(store, "EditChannelDetailsExpand", new { ActiveDataId = id, ChannelDetailId = "CD-expand", Details = new[] { new { ParamId = "PL-ActivityTitle", ParamKey = "ActivityTitle", ParamValues = "自定义标题" } } });
            Assert.True((bool)res["Data"]);
            var list = Admin(store, "GetCommonStyleParam", new { SpecialMainId = id })["Data"];
            Assert.Equal("自定义标题", (string)list.Single(t => (string)t["ParamKey"] == "ActivityTitle")["ParamValues"]);
            // A request without Details is refused.
            Assert.Equal("参数配置不能为空！", (string)Admin(store, "EditChannelDetailsExpand", new { ActiveDataId = id, ChannelDetailId = "CD-expand" })["Msg"]);
        }

        [Fact]
        public void RestoreDefault_DropsTheChannelsOverrides()
        {
            var store = LogIn("act-restore");
            string id = NewSpecial(store, "恢复页");
            Insert("TJ_WisdomStore_ActiveChannels", new { ActiveChannelId = "AC-CD-restore", ChannelCode = "1", CustomerId = store.CustomerId });
            Insert("TJ_WisdomStore_ChannelDetails", new { ChannelDetailId = "CD-restore", ActiveChannelId = "AC-CD-restore", DataId = id });
            Admin(store, "EditChannelDetailsExpand", new { ActiveDataId = id, ChannelDetailId = "CD-restore", Details = new[] { new { ParamId = "PL-ActivityTitle", ParamKey = "ActivityTitle", ParamValues = "临时标题" } } });
            // Restoring drops the channel's override, so ActivityTitle falls back to the page
            // title.
            Assert.True((bool)Admin(store, "RestoreDefault", new { ChannelDetailId = "CD-restore" })["Data"]);
            var list = Admin(store, "GetCommonStyleParam", new { SpecialMainId = id })["Data"];
            Assert.Equal("恢复页", (string)list.Single(t => (string)t["ParamKey"] == "ActivityTitle")["ParamValues"]);
            // A request without ChannelDetailId is refused.
            Assert.Equal("活动不存在！", (string)Admin(store, "RestoreDefault", new { })["Msg"]);
        }
        #endregion
    }
}
