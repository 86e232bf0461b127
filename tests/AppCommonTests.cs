/*
 * Exercises the AppCommon operations end to end through a RunningProgram fixture that xUnit builds
 * once and shares across every test in this class. Each test logs in to get a token and seeds
 * tables with raw SQL through Insert. It then posts to an operation and reads the JSON reply's
 * Data, Msg, Code and RecordCount fields. Because the fixture is shared, the seeded primary keys
 * differ between tests, and the message test logs in under its own name.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The AppCommon service's operations (token check, functional modules, versions, settings, messages), through the running program.
    /// </summary>
    public class AppCommonTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// The one shared fixture, which exposes Sql, LogIn, Post and the Setting lookup.
        /// </summary>
        private readonly RunningProgram program;

        public AppCommonTests(RunningProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Creates the table if it is missing, then inserts the literal tuples. For example,
        /// "a,b,c" creates "(a TEXT PRIMARY KEY, b, c)", with the first column as a TEXT key and
        /// the rest untyped. When the table already exists, the CREATE does nothing, and the
        /// existing columns decide whether the INSERT succeeds. The values text goes into the SQL
        /// verbatim, so several comma-separated tuples insert in one statement.
        /// </summary>
        private void Insert(string table, string columns, string values)
        {
            program.Sql($"CREATE TABLE IF NOT EXISTS {table} ({columns.Split(',')[0]} TEXT PRIMARY KEY, {string.Join(", ", columns.Split(',').Skip(1))})");
            program.Sql($"INSERT INTO {table} ({columns}) VALUES {values}");
        }

        /// <summary>
        /// Logs in under loginName and returns the reply's Token. CustomerId comes out separately,
        /// so callers can seed rows owned by that store.
        /// </summary>
        private string Store(out string customerId, string loginName = "store001")
        {
            JObject login = program.LogIn(loginName);
            customerId = (string)login["CustomerId"];
            return (string)login["Token"];
        }

        [Fact]
        public void TokenStatusIsTrueOnlyForALiveToken()
        {
            string token = Store(out _);
            Assert.True((bool)program.Post("AppCommon", "CheckTokenStatus", token: token)["Data"]);

            // With no token, Data is false and Msg carries the not-found text.
            var none = program.Post("AppCommon", "CheckTokenStatus");
            Assert.False((bool)none["Data"]);
            Assert.Equal("Token不存在!", (string)none["Msg"]);
        }

        [Fact]
        public void CommonConfigListIsTheCategorysEnabledRowsInOrder()
        {
            string token = Store(out _);
            // cc2 (SortCode 1) should come before cc1 (SortCode 2). cc3 is disabled and cc4
            // belongs to another category, so both must be dropped.
            Insert("TJ_WisdomStore_CommonConfigDetail", "ConfigDetailId,CategoryId,ConfigCode,ConfigName,EnCode,SortCode,EnabledMark",
                "('cc1','HomeNotice','N2','第二条','',2,1),('cc2','HomeNotice','N1','第一条','',1,1),('cc3','HomeNotice','N3','停用','',3,0),('cc4','Other','O1','别的','',1,1)");

            var res = program.Post("AppCommon", "GetCommonConfigList", new { SpecialCode = "HomeNotice" }, token: token);

            Assert.Equal(new[] { "第一条", "第二条" }, res["Data"].Select(t => (string)t["ConfigName"]).ToArray());
            // RecordCount counts only the two rows that remain after filtering.
            Assert.Equal(2, (int)res["RecordCount"]);
            // Without a SpecialCode, the reply is the no-data message rather than every category.
            Assert.Equal("查无数据！", (string)program.Post("AppCommon", "GetCommonConfigList", new { }, token: token)["Msg"]);
        }

        [Fact]
        public void CutoutEntriesLinkToTheUserCenterForTheStore()
        {
            string token = Store(out _);

            // Nothing is seeded here, so the entries come from what the program already holds for
            // HomeCutout.
            var res = program.Post("AppCommon", "GetCutoutMainMdel", new { ChannelKey = "HomeCutout" }, token: token);

            var gold = res["Data"]["CutoutEntryDetails"].Single(t => (string)t["EntryName"] == "金价管理");
            // This entry's value is built as the UserCenterUrl setting plus a slash and a
            // goldprice path with a query string.
            Assert.StartsWith(RunningProgram.Setting("UserCenterUrl") + "/", (string)gold["EntryValue"]);
            Assert.Contains("/goldprice/index?", (string)gold["EntryValue"]);
            // This entry's value comes back unprefixed, as the plain key.
            Assert.Equal("NewProducts", (string)res["Data"]["CutoutEntryDetails"].Single(t => (string)t["EntryName"] == "新品上新")["EntryValue"]);

            var unknown = program.Post("AppCommon", "GetCutoutMainMdel", new { ChannelKey = "NoSuchChannel" }, token: token);
            // An unknown channel gives Code 2 and a message asking the caller to check the
            // parameters.
            Assert.Equal(2, (int)unknown["Code"]);
            Assert.Equal("查无数据，请确认参数无误！", (string)unknown["Msg"]);
        }

        [Fact]
        public void FunctionalModulesComeFromTheChannelTables()
        {
            string token = Store(out _);
            // The channel row has ParentId '0'. GoldTools has SortCode 2 and SaleTools has
            // SortCode 1, so the expected module order is SaleTools then GoldTools.
            Insert("TJ_WisdomStore_ModuleConfig", "ModuleConfigId,ParentId,ModuleCode,ModuleName,FunctionalMode,SortCode,EnabledMark",
                "('ch-retail','0','RetailCenter','零售中心',2,1,1),('m-gold','RetailCenter','GoldTools','金价工具',2,2,1),('m-sale','RetailCenter','SaleTools','销售工具',2,1,1)");
            // f2 is disabled, so GoldTools should expose only f1. f1 has AppProjectId 4 and f3 has
            // 0.
            Insert("TJ_WisdomStore_FunctionalConfig", "FunctionalConfigId,ModuleConfigId,ChannelKey,ModuleCode,FunctionalCode,FunctionalName,FunctionalValue,FunctionalMode,EnabledMark,AppProjectId,SortCode",
                "('f1','m-gold','RetailCenter','GoldPrice','GoldPriceManauni','金价管理','gold/manage',2,1,4,1)," +
                "('f2','m-gold','RetailCenter','GoldOff','GoldOff','停用','gold/off',2,0,4,2)," +
                "('f3','m-sale','RetailCenter','Orders','SaleOrders','销售单','sale/orders',2,1,0,1)");

            var channel = program.Post("AppCommon", "GetFunctionalModuleData", new { ChannelKey = "RetailCenter" }, token: token);
            Assert.Equal("零售中心", (string)channel["Data"]["ChannelName"]);
            Assert.Equal(new[] { "SaleTools", "GoldTools" }, channel["Data"]["ModuleModelDatas"].Select(t => (string)t["ModuleCode"]).ToArray());
            // Index 1 is GoldTools because of the SortCode order checked above.
            var goldFunctions = channel["Data"]["ModuleModelDatas"][1]["FunctionalModules"];
            Assert.Equal("GoldPriceManauni", (string)goldFunctions.Single()["FunctionalCode"]);
            // f1 was stored as the relative 'gold/manage', yet it comes back starting with the
            // UserCenterUrl setting and a slash.
            Assert.StartsWith(RunningProgram.Setting("UserCenterUrl") + "/", (string)goldFunctions.Single()["FunctionalValue"]);

            // EntryKey picks one module by its ModuleCode within the channel. Leaving it out gives
            // the empty-parameter message.
            var module = program.Post("AppCommon", "GetFunctionalModules", new { ChannelKey = "RetailCenter", EntryKey = "SaleTools" }, token: token);
            Assert.Equal("SaleOrders", (string)module["Data"]["FunctionalModules"].Single()["FunctionalCode"]);
            Assert.Equal("请求参数不能为空！", (string)program.Post("AppCommon", "GetFunctionalModules", new { ChannelKey = "RetailCenter" }, token: token)["Msg"]);

            // Looks up one function by FunctionalCode within the channel. Leaving the code out
            // gives its own message.
            var function = program.Post("AppCommon", "GetStoreFunctionalModule", new { ChannelKey = "RetailCenter", FunctionalCode = "SaleOrders" }, token: token);
            Assert.Equal("销售单", (string)function["Data"]["FunctionalName"]);
            Assert.Equal("功能Code不能为空！", (string)program.Post("AppCommon", "GetStoreFunctionalModule", new { ChannelKey = "RetailCenter" }, token: token)["Msg"]);
        }

        [Fact]
        public void FunctionalModuleDataFallsBackToTheModuleFileAndData1ReadsTheConfiguredChannels()
        {
            string token = Store(out _);

            // No rows name StoreTools, so the answer comes from what the program holds for it.
            // That yields a single module containing ShopSet and no Off entry.
            var file = program.Post("AppCommon", "GetFunctionalModuleData", new { ChannelKey = "StoreTools" }, token: token);
            var tools = file["Data"]["ModuleModelDatas"].Single()["FunctionalModules"].Select(t => (string)t["FunctionalCode"]).ToList();
            Assert.Contains("ShopSet", tools);
            Assert.DoesNotContain("Off", tools);

            // GetFunctionalModuleData1 finds ZHYDHome as a ConfigCode under the 'Channel'
            // category. Its module then hangs off ParentId ZHYDHome.
            Insert("TJ_WisdomStore_CommonConfigDetail", "ConfigDetailId,CategoryId,ConfigCode,ConfigName,SortCode,EnabledMark", "('zh1','Channel','ZHYDHome','智慧门店首页',1,1)");
            Insert("TJ_WisdomStore_ModuleConfig", "ModuleConfigId,ParentId,ModuleCode,ModuleName,FunctionalMode,SortCode,EnabledMark", "('zm1','ZHYDHome','HomeLinks','首页链接',2,1,1)");
            // zf2 has an empty FunctionalValue, and the assertion below expects it to be left out,
            // leaving only zf1.
            Insert("TJ_WisdomStore_FunctionalConfig", "FunctionalConfigId,ModuleConfigId,ChannelKey,ModuleCode,FunctionalCode,FunctionalName,FunctionalValue,FunctionalMode,EnabledMark,AppProjectId,SortCode",
                "('zf1','zm1','ZHYDHome','Notice','HomeNotice','公告','home/notice',2,1,4,1),('zf2','zm1','ZHYDHome','Empty','HomeEmpty','空链接','',2,1,4,2)");

            var data1 = program.Post("AppCommon", "GetFunctionalModuleData1", new { ChannelKey = "ZHYDHome" }, token: token);
            Assert.Equal("智慧门店首页", (string)data1["Data"]["ChannelName"]);
            Assert.Equal("HomeNotice", (string)data1["Data"]["ModuleModelDatas"].Single()["FunctionalModules"].Single()["FunctionalCode"]);
        }

        [Fact]
        public void UniAppVersionsAreTheCurrentRowsOfEachProgram()
        {
            string token = Store(out _);
            // For StoreApp, v2 is both the row with MarkTypedata 1 and the newer row. For
            // ClerkApp, v4 differs from v3 by UniTestMark 2 and a later date.
            Insert("TJ_WisdomStore_CommonAppUniVersion", "UniVersionId,ProgramCode,VersionNo,MarkTypedata,UniTestMark,EnabledMark,CreateDate",
                "('v1','StoreApp','1.0.0',0,1,1,'2024-01-01 00:00:00'),('v2','StoreApp','1.2.0',1,1,1,'2024-06-01 00:00:00'),('v3','ClerkApp','2.0.0',1,1,1,'2024-05-01 00:00:00'),('v4','ClerkApp','2.1.0-beta',1,2,1,'2024-07-01 00:00:00')");

            var one = program.Post("AppCommon", "GetUniAppVersion", new { AppVersionCode = "StoreApp" }, token: token);
            // An AppVersionCode with no rows gives the version-not-maintained message.
            Assert.Equal("1.2.0", (string)one["Data"]["VersionNo"]);
            Assert.Equal("未进行版本维护！", (string)program.Post("AppCommon", "GetUniAppVersion", new { AppVersionCode = "NoApp" }, token: token)["Msg"]);

            var list = program.Post("AppCommon", "GetUniAppVersionList", new { AppVersionCodes = new[] { "StoreApp", "ClerkApp" } }, token: token);
            // The list holds both StoreApp rows and v3 but not v4. The values are sorted before
            // comparing, so the reply's own order does not matter.
            Assert.Equal(new[] { "1.0.0", "1.2.0", "2.0.0" }, list["Data"].Select(t => (string)t["VersionNo"]).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void PopConfigAndSpreadPictureAndPartSysConfigFollowTheSettings()
        {
            string token = Store(out _);
            Insert("TJ_WisdomStore_CommonConfigDetail", "ConfigDetailId,CategoryId,ConfigCode,ConfigName,EnCode,SortCode,EnabledMark",
                "('pop1','LicenseCheckMark','Lic','请上传营业执照','Home',1,1),('pop2','PlusTestMark','Plus','企业版试用提示','Home',1,1)");

            // CategoryId matches pop1's CategoryId, and EntryKey matches its EnCode.
            var pop = program.Post("AppCommon", "GetPopConfigModel", new { CategoryId = "LicenseCheckMark", EntryKey = "Home" }, token: token);
            Assert.Equal("请上传营业执照", (string)pop["Data"]["ConfigName"]);
            Assert.Equal("查无数据！", (string)program.Post("AppCommon", "GetPopConfigModel", new { }, token: token)["Msg"]);

            // For this category, ImageUrl is the program's aliossUrl setting value.
            var picture = program.Post("AppCommon", "GetSpreadPictureModel", new { CategoryId = "aliossUrl" }, token: token);
            Assert.Equal(RunningProgram.Setting("aliossUrl"), (string)picture["Data"]["ImageUrl"]);

            var agreement = program.Post("AppCommon", "GetPartSysConfig", new { CategoryId = "AppGoldAgreementMsg" }, token: token);
            // Only the agreement text's opening is checked. Leaving out the category gives the
            // empty-category message.
            Assert.StartsWith("我已阅读并同意", (string)agreement["Data"]);
            Assert.Equal("类别不能为空!", (string)program.Post("AppCommon", "GetPartSysConfig", new { }, token: token)["Msg"]);
        }

        [Fact]
        public void MessagesFollowTheMessageCenterRows()
        {
            // A separate login keeps this store's MessageCenter rows apart from the other tests.
            string token = Store(out string customerId, "msgstore");
            // m1 and m2 are unread and m3 is read, all for this store. m4 belongs to another
            // tenant and must never be counted.
            Insert("MessageCenter_Message", "MessageId,TenantId,CategoryId,Title,Content,ReadStatus,CreateTime",
                $"('m1','{customerId}',1,'系统维护','今晚维护',0,'2024-06-01 10:00:00'),('m2','{customerId}',2,'新品','新品上架',0,'2024-06-02 10:00:00')," +
                $"('m3','{customerId}',1,'旧通知','已读',1,'2024-05-01 10:00:00'),('m4','other-store',1,'他店','x',0,'2024-06-03 10:00:00')");

            // Categories 1 and 2 are the distinct values among this store's messages.
            Assert.Equal(new[] { 1, 2 }, program.Post("AppCommon", "GetMessageCategoryList", token: token)["Data"].Select(t => (int)t["CategoryId"]).ToArray());

            // Page 1 with 2 rows, newest first, gives m2 (June 2) then m1 (June 1). RecordCount 3
            // counts all of the store's messages, including m3.
            var list = program.Post("AppCommon", "GetMessageList", new { Pagination = new { Page = 1, Rows = 2 } }, token: token);
            Assert.Equal(new[] { "m2", "m1" }, list["Data"].Select(t => (string)t["MessageId"]).ToArray());
            Assert.Equal(3, (int)list["RecordCount"]);
            // m1 and m2 are the store's unread messages.
            Assert.Equal(2, (int)program.Post("AppCommon", "GetUnReadMessageNums", new { }, token: token)["Data"]);

            // Without ReadIds, the update is refused with the parameter-error message.
            Assert.Equal("请求参数异常", (string)program.Post("AppCommon", "UpdateMsgReadStatus", new { }, token: token)["Msg"]);
            Assert.Equal(0, (int)program.Post("AppCommon", "UpdateMsgReadStatus", new { ReadIds = new[] { "m1" } }, token: token)["Code"]);
            // Marking m1 read leaves only m2 unread.
            Assert.Equal(1, (int)program.Post("AppCommon", "GetUnReadMessageNums", new { }, token: token)["Data"]);
        }

        [Fact]
        public void SpreadPictureAnswersPictureSettingsButNoKey()
        {
            string token = Store(out _);
            // AppKey is asked for like a picture setting, but ImageUrl comes back null.
            Assert.Null((string)program.Post("AppCommon", "GetSpreadPictureModel", new { CategoryId = "AppKey" }, token: token)["Data"]["ImageUrl"]);
            // A picture setting such as ActivityAwardDefaultImg comes back as its configured
            // value.
            Assert.Equal(RunningProgram.Setting("ActivityAwardDefaultImg"), (string)program.Post("AppCommon", "GetSpreadPictureModel", new { CategoryId = "ActivityAwardDefaultImg" }, token: token)["Data"]["ImageUrl"]);
        }
    }
}
