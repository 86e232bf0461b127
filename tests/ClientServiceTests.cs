/*
 * Tests the client service end to end against one running program that xUnit shares across the
 * whole class. Each test seeds the rows it needs straight into the database through Seed, then
 * calls operations through Call, which logs in as a named store once, reuses the token and posts
 * JSON; results are read as JObject fields such as Code, Msg, Data and RecordCount. All tests
 * share one program and its data, so each test logs in as its own store, and lists it reads hold
 * only that store's rows. The seed helpers rewrite the same keys every time they run. Customer
 * reads a store's id back through a notice.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The ClientService's operations, through the running program. Each test logs in as its own store.
    /// </summary>
    public class ClientServiceTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Config id carried by the two theme colour rows that SeedSkins writes; the colour tests
        /// expect GetThemeColorList and GetAPPSkinStyleToC to find those rows, so the seeded value
        /// has to match the one the program reads them by.
        /// </summary>
        private const string ThemeConfigId = "4FD97C6D-10C0-4D3D-9D71-F51C90C7AAC9";
        /// <summary>
        /// Data id of the gold column seeded in SeedSpecials; GetSpecialMainModel lists it, while
        /// the fat-model lists leave it out.
        /// </summary>
        private const string GoldTypeId9999 = "b001d938-7f4e-3ffa-46d2-2d8d69afa54f";
        /// <summary>
        /// Login name to token, filled on a login's first call; it is static because xUnit builds a
        /// new instance of this class for every test, and a per-instance cache would log in again
        /// in each test.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> tokens = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// The shared program from the class fixture; every call and every seed goes through it.
        /// </summary>
        private readonly RunningProgram program;

        /// <summary>
        /// xUnit passes the one fixture instance it made for this class, so all tests see the same
        /// program and database.
        /// </summary>
        public ClientServiceTests(RunningProgram program)
        {
            this.program = program;
        }

        #region 公告

        [Fact]
        public void AddClientNoticeSavesANoticeThatGetClientNoticesLists()
        {
            // Code 0 is the success code every test here expects; SubName is sent but not checked.
            Assert.Equal(0, (int)Call("store001", "AddClientNotice", new { SubName = "周末", Notice = "满千减百", EnabledMark = 1 })["Code"]);
            var list = Call("store001", "GetClientNotices", new { });
            // Single and a RecordCount of 1 hold only because no other test logs in as store001
            // and this test never calls Customer, which would add a probe notice.
            Assert.Equal("满千减百", (string)list["Data"].Single()["Notice"]);
            Assert.Equal(1, (int)list["RecordCount"]);
        }

        [Fact]
        public void GetClientNoticesListsOnlyTheStoresOwnNotices()
        {
            Call("store002", "AddClientNotice", new { Notice = "本店公告", EnabledMark = 1 });
            // The other store's notice is written first so that the list below has to filter it
            // out; the whole sequence is compared, so any extra notice fails the test.
            Call("store003", "AddClientNotice", new { Notice = "他店公告", EnabledMark = 1 });
            Assert.Equal(new[] { "本店公告" }, Call("store002", "GetClientNotices", new { })["Data"].Select(t => (string)t["Notice"]));
        }

        [Fact]
        public void StateInvalidNoticeRemovesTheNoticeAndRefusesAnUnknownOne()
        {
            Call("store004", "AddClientNotice", new { Notice = "即将删除", EnabledMark = 1 });
            // The id is read back from the list, since the add call is not relied on to return it.
            string id = (string)Call("store004", "GetClientNotices", new { })["Data"].Single()["NoticeId"];
            Assert.Equal("删除成功", (string)Call("store004", "StateInvalidNotice", new { SearchString = id })["Msg"]);
            Assert.Empty(Call("store004", "GetClientNotices", new { })["Data"]);
            // Appending a character yields an id that cannot exist, so the second call must answer
            // with the "data does not exist" message rather than succeed.
            Assert.Equal("数据不存在!", (string)Call("store004", "StateInvalidNotice", new { SearchString = id + "x" })["Msg"]);
        }

        [Fact]
        public void ANoticeWithASensitiveWordIsRefused()
        {
            // The notice text holds a word that the program's sensitive-word check rejects, so the
            // add fails with Code 1 and nothing is saved.
            var res = Call("store005", "AddClientNotice", new { Notice = "线上赌博", EnabledMark = 1 });
            Assert.Equal(1, (int)res["Code"]);
            Assert.Equal("您提交的内容包含敏感词，请修改后重新提交", (string)res["Msg"]);
        }

        #endregion

        #region 皮肤

        [Fact]
        public void GetCustomerAPPSkinGivesTheDefaultSystemSkinWithItsDetails()
        {
            // SKIN-RED is the seeded system skin with IsDefault 1, so a store that has never
            // picked a skin gets it.
            SeedSkins();
            var skin = Call("store006", "GetCustomerAPPSkin", new { })["Data"];
            Assert.Equal("SKIN-RED", (string)skin["APPSkinId"]);
            // Details come back in SortCode order: HomeAdsImages 1, BrandInfo 2, APPSkinStyleInfo
            // 3.
            Assert.Equal(new[] { "HomeAdsImages", "BrandInfo", "APPSkinStyleInfo" }, skin["ResCommonAPPSkinDetails"].Select(t => (string)t["ScenesId"]));
            // ScenesIds narrows the details to the named scenes, so only the brand detail remains.
            var brand = Call("store006", "GetCustomerAPPSkin", new { ScenesIds = new[] { "BrandInfo" } })["Data"]["ResCommonAPPSkinDetails"].Single();
            Assert.Equal("金店", (string)brand["ValueB"]);
        }

        [Fact]
        public void GetAllAPPSkinsListsTheSystemSkins()
        {
            SeedSkins();
            var res = Call("store007", "GetAllAPPSkins", new { SearchString = "" });
            // Only the two seeded system skins count, in SortCode order, although other tests add
            // store-owned copies to the same skin table.
            Assert.Equal(2, (int)res["RecordCount"]);
            Assert.Equal(new[] { "经典红", "典雅金" }, res["Data"].Select(t => (string)t["SkinName"]));
        }

        [Fact]
        public void ChangeAPPSkinLinksTheStoreToTheChosenSkin()
        {
            SeedSkins();
            // ChangeAPPSkin answers with the chosen skin, and the store's current skin follows it;
            // an unknown id is refused with the skin-not-found message.
            Assert.Equal("典雅金", (string)Call("store008", "ChangeAPPSkin", new { SearchString = "SKIN-GOLD" })["Data"]["SkinName"]);
            Assert.Equal("SKIN-GOLD", (string)Call("store008", "GetCustomerAPPSkin", new { })["Data"]["APPSkinId"]);
            Assert.Equal("皮肤数据不存在，请确认数据无误", (string)Call("store008", "ChangeAPPSkin", new { SearchString = "SKIN-NONE" })["Msg"]);
        }

        [Fact]
        public void UpdateAPPSkinOfASystemSkinMakesTheStoresOwnCopy()
        {
            SeedSkins();
            // Only the brand detail is sent; the program makes the store its own copy of the
            // system skin and applies the change to that copy.
            var res = Call("store009", "UpdateAPPSkin", new { APPSkinId = "SKIN-RED", ResCommonAPPSkinDetails = new[] { new { APPSkinDetailId = "D-RED-BRAND", ScenesId = "BrandInfo", ValueB = "新金店" } } });
            Assert.Equal(0, (int)res["Code"]);
            // The copy's new id comes back in Data, and the store is now linked to it.
            string own = (string)res["Data"]["APPSkinId"];
            Assert.NotEqual("SKIN-RED", own);
            var skin = Call("store009", "GetCustomerAPPSkin", new { })["Data"];
            Assert.Equal(own, (string)skin["APPSkinId"]);
            // SystemMark 0 marks a store-owned skin; the seeded system skins carry 1.
            Assert.Equal(0, (int)skin["SystemMark"]);
            Assert.Equal("新金店", (string)skin["ResCommonAPPSkinDetails"].Single(t => (string)t["ScenesId"] == "BrandInfo")["ValueB"]);
            // The advert detail was not in the request, yet the copy carries SKIN-RED's value, so
            // untouched details are copied over from the system skin.
            Assert.Equal("ad-red.png", (string)skin["ResCommonAPPSkinDetails"].Single(t => (string)t["ScenesId"] == "HomeAdsImages")["SkinValue"]);
            // 系统皮肤本身不变
            Assert.Equal("金店", (string)Call("store009", "GetResAPPSkinDetail", new { APPSkinId = "SKIN-RED", APPSkinDetailId = "D-RED-BRAND" })["Data"].Single()["ValueB"]);
        }

        [Fact]
        public void UpdateAPPSkinRefusesABannedBrand()
        {
            SeedSkins();
            // The brand value is on the program's refused list, so the update stops with the
            // brand-not-supported message.
            var res = Call("store010", "UpdateAPPSkin", new { APPSkinId = "SKIN-RED", ResCommonAPPSkinDetails = new[] { new { ScenesId = "BrandInfo", ValueB = "名牌仿品" } } });
            Assert.Equal("平台暂不支持该品牌信息配置，敬请谅解!", (string)res["Msg"]);
        }

        [Fact]
        public void SetDefaultAPPSkinRestoresTheSystemSkinOfTheCategory()
        {
            SeedSkins();
            // The copy is made from SKIN-GOLD, which is in category 2, not the default SKIN-RED.
            string own = (string)Call("store011", "UpdateAPPSkin", new { APPSkinId = "SKIN-GOLD", ResCommonAPPSkinDetails = new[] { new { APPSkinDetailId = "D-GOLD-BRAND", ScenesId = "BrandInfo", ValueB = "自定" } } })["Data"]["APPSkinId"];
            Assert.Equal(own, (string)Call("store011", "GetCustomerAPPSkin", new { })["Data"]["APPSkinId"]);
            // Restoring the default from the store's copy gives the system skin of the copy's own
            // category (SKIN-GOLD), not the IsDefault skin SKIN-RED.
            Assert.Equal("SKIN-GOLD", (string)Call("store011", "SetDefaultAPPSkin", new { SearchString = own })["Data"]["APPSkinId"]);
            // Only a change away from the copy is asserted; which skin the store ends up on is not
            // pinned here.
            Assert.NotEqual(own, (string)Call("store011", "GetCustomerAPPSkin", new { })["Data"]["APPSkinId"]);
        }

        [Fact]
        public void GetResAPPSkinDetailListsTheDetailsOfASkinAndNeedsASkin()
        {
            SeedSkins();
            Assert.Equal(new[] { "HomeAdsImages", "BrandInfo", "APPSkinStyleInfo" }, Call("store012", "GetResAPPSkinDetail", new { APPSkinId = "SKIN-RED" })["Data"].Select(t => (string)t["ScenesId"]));
            // With no APPSkinId the call is refused with "skin id cannot be empty" instead of
            // listing every detail.
            Assert.Equal("皮肤ID不能为空", (string)Call("store012", "GetResAPPSkinDetail", new { })["Msg"]);
        }

        [Fact]
        public void ChangeAPPSkinDetailSavesTheValuesAndChecksThem()
        {
            SeedSkins();
            // The detail edit is made on the store's own copy, so one is created first by updating
            // SKIN-RED.
            string own = (string)Call("store013", "UpdateAPPSkin", new { APPSkinId = "SKIN-RED", ResCommonAPPSkinDetails = new[] { new { APPSkinDetailId = "D-RED-BRAND", ScenesId = "BrandInfo", ValueB = "金店" } } })["Data"]["APPSkinId"];
            var brand = Call("store013", "GetResAPPSkinDetail", new { APPSkinId = own })["Data"].Single(t => (string)t["ScenesId"] == "BrandInfo");
            brand["ValueC"] = "百年老店";
            // The detail read back is changed in place and sent whole, inside an array, so its ids
            // and every other field go with it.
            Assert.Equal(0, (int)Call("store013", "ChangeAPPSkinDetail", new[] { brand })["Code"]);
            Assert.Equal("百年老店", (string)Call("store013", "GetResAPPSkinDetail", new { APPSkinId = own })["Data"].Single(t => (string)t["ScenesId"] == "BrandInfo")["ValueC"]);
            // The same object is reused with a sensitive word in ValueC, and the save is refused.
            brand["ValueC"] = "赌博";
            Assert.Equal("您提交的内容包含敏感词，请修改后重新提交", (string)Call("store013", "ChangeAPPSkinDetail", new[] { brand })["Msg"]);
        }

        [Fact]
        public void GetAPPSkinStyleToCGivesTheStyleItsSettingsAndThemeColour()
        {
            SeedSkins();
            // The operation takes no request body. StyleId comes from SKIN-RED's APPSkinStyleInfo
            // detail, and StyleCode is STYLE-A's CategoryId. ShopTipsType 2 and NavigationType 1
            // are the defaults of its StoreSignBar and NavigationBar settings. MainColor is parsed
            // from the JSON value of the ThemeColor_Red config row.
            var res = Call("store014", "GetAPPSkinStyleToC", null)["Data"];
            Assert.Equal("STYLE-A", (string)res["StyleId"]);
            Assert.Equal("Style_A", (string)res["StyleCode"]);
            Assert.Equal(2, (int)res["ShopTipsType"]);
            Assert.Equal(1, (int)res["NavigationType"]);
            Assert.Equal("#E60012", (string)res["ThemeColor"]["MainColor"]);
            // STYLE-A has four settings, but the ThemeColor one is left out of Items; it feeds the
            // ThemeColor object instead.
            Assert.Equal(new[] { "StoreSignBar", "NavigationBar", "HotArea" }, res["Items"].Select(t => (string)t["ParamKey"]));
        }

        #endregion

        #region 菜单频道权限

        [Fact]
        public void GetCustomerChannelRoleListGivesTheMessageChannelsAndNeedsACategory()
        {
            SeedRoles();
            // Category 1 gives the two message channels in SortCode order; WxPayMark, which is
            // also seeded, is not among them.
            var res = Call("store015", "GetCustomerChannelRoleList", new { ChannelCategory = 1 });
            Assert.Equal(new[] { "MarketMsgPushMark", "SysMsgPushMark" }, res["Data"].Select(t => (string)t["ChannelId"]));
            // With no ChannelCategory the call fails with the category-error message.
            Assert.Equal("频道类别错误，请重试", (string)Call("store015", "GetCustomerChannelRoleList", new { })["Msg"]);
        }

        [Fact]
        public void GetResCustomerRoleListHidesWeChatPayUntilTheStoreHasIt()
        {
            SeedRoles();
            // WxPayMark is seeded as a role but stays out of this store's list while no pay-info
            // row carries the store's customer id.
            Assert.DoesNotContain("WxPayMark", Call("store016", "GetResCustomerRoleList", new { })["Data"].Select(t => (string)t["ChannelId"]));
            // The pay-info row is keyed by the store's customer id, which Customer reads back from
            // the program.
            Seed("TJ_WisdomStore_WxPayinfo", new { WxPayinfoId = "WX-016", StoreCustomerId = Customer("store016"), MchId = "1600001", DeleteMark = 0 });
            Assert.Contains("WxPayMark", Call("store016", "GetResCustomerRoleList", new { })["Data"].Select(t => (string)t["ChannelId"]));
        }

        [Fact]
        public void UpdateCustomerRoleSetsTheStatusThatGetCustomerRoleMarkReads()
        {
            SeedRoles();
            // MarketMsgPushMark is seeded with StatusMark 0, so a store that has never set it
            // reads 0.
            Assert.Equal(0, (int)Call("store017", "GetCustomerRoleMark", new { ChannelId = "MarketMsgPushMark" })["Data"]);
            // The first update names the role and channel; the store's own detail row comes out of
            // it.
            Assert.Equal("状态修改成功", (string)Call("store017", "UpdateCustomerRole", new { CustomerRoleId = "ROLE-MARKET", ChannelId = "MarketMsgPushMark", StatusMark = 1 })["Msg"]);
            Assert.Equal(1, (int)Call("store017", "GetCustomerRoleMark", new { ChannelId = "MarketMsgPushMark" })["Data"]);
            // After the first update the store has a detail row for the channel; filtering by
            // ChannelId gives exactly that row.
            string detailId = (string)Call("store017", "GetResCustomerRoleList", new { ChannelId = "MarketMsgPushMark" })["Data"].Single()["CustomerRoleDetailId"];
            // Later updates can name that detail row alone; setting 0 brings the mark back to off.
            Call("store017", "UpdateCustomerRole", new { CustomerRoleDetailId = detailId, StatusMark = 0 });
            Assert.Equal(0, (int)Call("store017", "GetCustomerRoleMark", new { ChannelId = "MarketMsgPushMark" })["Data"]);
        }

        [Fact]
        public void GetCustomerRoleMarkOfCustomActivitiesIsOffWithoutTheRole()
        {
            // No IsCustomActive role is seeded, so the mark reads 0; with no ChannelId the call
            // fails with the parameter-error message.
            Assert.Equal(0, (int)Call("store018", "GetCustomerRoleMark", new { ChannelId = "IsCustomActive" })["Data"]);
            Assert.Equal("参数异常，请确认数据无误", (string)Call("store018", "GetCustomerRoleMark", new { })["Msg"]);
        }

        #endregion

        #region 公共广告

        [Fact]
        public void SaveCommonAPPADModelSavesTheAdAndItsContent()
        {
            // Ad sends the advert and its content in one request, and both are saved together.
            Assert.Equal(0, (int)Call("store019", "SaveCommonAPPADModel", Ad("开业大促"))["Code"]);
            // An empty ReqCommonAPPAD is a filter with no conditions, so every advert of the store
            // comes back.
            var ad = Call("store019", "GetResCommonAPPAD", new { ReqCommonAPPAD = new { } })["Data"].Single();
            Assert.Equal("开业大促", (string)ad["Title"]);
            // The expected URL has a different host from the one Ad sends, so the program rewrites
            // the file address between saving and listing.
            Assert.Equal("http://img.cdn.example/a.png", (string)ad["FileUrl"]);
        }

        [Fact]
        public void GetResCommonAPPADListsTheStoresAdsWithTheirLinks()
        {
            Call("store020", "SaveCommonAPPADModel", Ad("一号广告"));
            Call("store020", "SaveCommonAPPADModel", Ad("二号广告"));
            var res = Call("store020", "GetResCommonAPPAD", new { ReqCommonAPPAD = new { } });
            Assert.Equal(2, (int)res["RecordCount"]);
            // The program builds ADLinkUrl itself; each advert's link must contain the
            // /ActivityDetail/ path.
            Assert.All(res["Data"], ad => Assert.Contains("/ActivityDetail/", (string)ad["ADLinkUrl"]));
        }

        [Fact]
        public void GetCommonAPPADModelGivesTheAdWithItsContent()
        {
            Call("store021", "SaveCommonAPPADModel", Ad("详情广告"));
            string id = (string)Call("store021", "GetResCommonAPPAD", new { ReqCommonAPPAD = new { } })["Data"].Single()["APPADId"];
            var model = Call("store021", "GetCommonAPPADModel", new { APPADId = id })["Data"];
            Assert.Equal("详情广告", (string)model["ResCommonAPPAD"]["Title"]);
            // ContentWidth holds the HTML body that Ad builds from the title, so it reads the
            // title wrapped in a paragraph.
            Assert.Equal("<p>详情广告</p>", (string)model["ResActivityContentMain"]["ContentWidth"]);
            // Without APPADId the call is refused with the id-required message.
            Assert.Equal("ID不能为空！", (string)Call("store021", "GetCommonAPPADModel", new { })["Msg"]);
        }

        [Fact]
        public void GetResActivityContentMainGivesTheContent()
        {
            Call("store022", "SaveCommonAPPADModel", Ad("资讯广告"));
            string id = (string)Call("store022", "GetResCommonAPPAD", new { ReqCommonAPPAD = new { } })["Data"].Single()["APPADId"];
            // The content id is reached only through the advert's full model, which carries the
            // content part.
            string contentId = (string)Call("store022", "GetCommonAPPADModel", new { APPADId = id })["Data"]["ResActivityContentMain"]["ActivityContentMainId"];
            Assert.Equal("资讯广告", (string)Call("store022", "GetResActivityContentMain", new { SearchString = contentId })["Data"]["Title"]);
            // An id that matches no content gives the no-data message.
            Assert.Equal("查无数据", (string)Call("store022", "GetResActivityContentMain", new { SearchString = "NONE" })["Msg"]);
        }

        [Fact]
        public void DeleteCommonAPPADRemovesTheAdFromTheList()
        {
            Call("store023", "SaveCommonAPPADModel", Ad("删掉的"));
            Call("store023", "SaveCommonAPPADModel", Ad("留下的"));
            // The two adverts are picked by title, since the order of the list is not fixed by
            // this test.
            string id = (string)Call("store023", "GetResCommonAPPAD", new { ReqCommonAPPAD = new { } })["Data"].Single(t => (string)t["Title"] == "删掉的")["APPADId"];
            Assert.Equal("删除成功", (string)Call("store023", "DeleteCommonAPPAD", new { APPADId = id })["Msg"]);
            Assert.Equal(new[] { "留下的" }, Call("store023", "GetResCommonAPPAD", new { ReqCommonAPPAD = new { } })["Data"].Select(t => (string)t["Title"]));
        }

        #endregion

        #region 价格体系、工费

        [Fact]
        public void GetResClientSaleRateGivesTheStoresSaleRates()
        {
            // Writes a sale rate SR-024 for Au9999 at 1.2, tied to the store's customer id.
            SeedSaleRate("store024", "SR-024");
            // The store's customer id is sent explicitly as the filter.
            var res = Call("store024", "GetResClientSaleRate", new { StoreCustomerId = Customer("store024") });
            Assert.Equal(1.2m, (decimal)res["Data"].Single()["SaleRate"]);
            Assert.Equal("Au9999", (string)res["Data"].Single()["GoldTypeFeeId"]);
        }

        [Fact]
        public void UpdateClientSaleRateChangesTheRatesAndChecksTheModes()
        {
            SeedSaleRate("store025", "SR-025");
            // Changes the rate's type to 2 and its value to 1.5, with the pricing mode left at 1.
            var ok = Call("store025", "UpdateClientSaleRate", new { ClientSaleRates = new[] { new { SaleRateId = "SR-025", GoldTypeFeeId = "Au9999", SaleRateType = 2, UnitGoldPriceMode = 1, SaleRate = 1.5m } } });
            Assert.Equal("修改成功", (string)ok["Msg"]);
            var rate = Call("store025", "GetResClientSaleRate", new { SaleRateId = "SR-025" })["Data"].Single();
            Assert.Equal(1.5m, (decimal)rate["SaleRate"]);
            Assert.Equal(2, (int)rate["SaleRateType"]);
            // SaleRateType 0 is refused with the markup-mode-required message.
            Assert.Equal("工费加价模式不能为空！", (string)Call("store025", "UpdateClientSaleRate", new { ClientSaleRates = new[] { new { SaleRateId = "SR-025", SaleRateType = 0 } } })["Msg"]);
            // A SaleRateId that has no row is refused with the request-data error, and nothing is
            // changed.
            Assert.Equal("金价配置修改请求数据异常", (string)Call("store025", "UpdateClientSaleRate", new { ClientSaleRates = new[] { new { SaleRateId = "SR-NONE" } } })["Msg"]);
        }

        [Fact]
        public void UpdateClientSaleRateAddFeeAddsAndChangesAFee()
        {
            // With no SaleRateAddFeeId the call adds a new fee; SR-026 is never seeded as a sale
            // rate, yet the fee is still added.
            Assert.Equal("修改成功", (string)Call("store026", "UpdateClientSaleRateAddFee", new { SaleRateId = "SR-026", ProcessFeeName = "足金工费", ProcessFee = 12.5m })["Msg"]);
            string id = (string)Call("store026", "GetResClientSaleRateAddFee", new { SaleRateId = "SR-026" })["Data"].Single()["SaleRateAddFeeId"];
            // With the fee id the same call changes that fee instead of adding a second one, so
            // Single below still finds one row.
            Call("store026", "UpdateClientSaleRateAddFee", new { SaleRateAddFeeId = id, SaleRateId = "SR-026", ProcessFee = 15m });
            Assert.Equal(15m, (decimal)Call("store026", "GetResClientSaleRateAddFee", new { SaleRateId = "SR-026" })["Data"].Single()["ProcessFee"]);
            // An unknown fee id is refused rather than turned into a new fee.
            Assert.Equal("工费修改请求数据异常", (string)Call("store026", "UpdateClientSaleRateAddFee", new { SaleRateAddFeeId = "FEE-NONE", SaleRateId = "SR-026" })["Msg"]);
        }

        [Fact]
        public void GetResClientSaleRateAddFeeFiltersByName()
        {
            Call("store027", "UpdateClientSaleRateAddFee", new { SaleRateId = "SR-027", ProcessFeeName = "足金工费", ProcessFee = 10m });
            Call("store027", "UpdateClientSaleRateAddFee", new { SaleRateId = "SR-027", ProcessFeeName = "镶嵌工费", ProcessFee = 30m });
            // The filter "镶嵌" is only the start of the second fee's name "镶嵌工费", yet it picks out
            // that fee (30) alone, so names are matched in part, not exactly.
            var res = Call("store027", "GetResClientSaleRateAddFee", new { SaleRateId = "SR-027", ProcessFeeName = "镶嵌" });
            Assert.Equal(30m, (decimal)res["Data"].Single()["ProcessFee"]);
            // Without a name filter both fees of SR-027 come back.
            Assert.Equal(2, (int)Call("store027", "GetResClientSaleRateAddFee", new { SaleRateId = "SR-027" })["RecordCount"]);
        }

        #endregion

        #region 营业时间、门店广告

        [Fact]
        public void SetBusinessHoursSavesTheHoursThatGetBusinessHoursReads()
        {
            // This operation takes its request under the name "input", so Call builds and signs
            // the HTTP request itself.
            Assert.True((bool)Call("store028", "SetBusinessHours", new { StartTime = "09:30", EndTime = "21:00" }, "input")["Data"]);
            var hours = Call("store028", "GetBusinessHours", null)["Data"];
            Assert.Equal("09:30", (string)hours["StartTime"]);
            Assert.Equal("21:00", (string)hours["EndTime"]);
        }

        [Fact]
        public void SetBusinessHoursRefusesAWrongRange()
        {
            // The end is checked against the start: an end earlier than the start is refused, and
            // so is an end equal to it, each with its own message.
            Assert.Equal("结束时间不能小于开始时间！", (string)Call("store029", "SetBusinessHours", new { StartTime = "22:00", EndTime = "09:00" }, "input")["Msg"]);
            Assert.Equal("时间区间不能一样！", (string)Call("store029", "SetBusinessHours", new { StartTime = "09:00", EndTime = "09:00" }, "input")["Msg"]);
            var hours = Call("store029", "GetBusinessHours", null)["Data"];
            // Both refused saves leave the store without hours: StartTime is null, and
            // IsBusinessHours is still true.
            Assert.Equal((JTokenType.Null, true), (hours["StartTime"].Type, (bool)hours["IsBusinessHours"]));
        }

        [Fact]
        public void ShopAdDetailGivesTheArticle()
        {
            // The article row belongs to no store, so any login can read it; VP comes back as
            // stored.
            Seed("TJ_WisdomStore_ShopAdDetail", new { ShopAdDetailId = "AD-030", Title = "钻石选购指南", Content = "4C", VP = 7 });
            var res = Call("store030", "ShopAdDetail", new { ShopAdDetailId = "AD-030" });
            Assert.Equal("钻石选购指南", (string)res["Data"]["Title"]);
            Assert.Equal(7, (int)res["Data"]["VP"]);
            // Without ShopAdDetailId the call is refused with the number-required message.
            Assert.Equal("编号不能为空", (string)Call("store030", "ShopAdDetail", new { })["Msg"]);
        }

        #endregion

        #region 活动频道、专题

        [Fact]
        public void GetActiveChannelListGivesTheHeadquartersChannels()
        {
            // Three headquarters channels are seeded, but only codes 1 and 2 come back; AC-HQ-9 is
            // left out.
            SeedChannels();
            var res = Call("store031", "GetActiveChannelList", new { });
            Assert.Equal(new[] { "AC-HQ-1", "AC-HQ-2" }, res["Data"].Select(t => (string)t["ActiveChannelId"]));
        }

        [Fact]
        public void GetChannelDetailListMarksExpiredDetailsAndUsesTheStoresTitles()
        {
            SeedChannels();
            // The expand row gives this store its own ActivityTitle for the detail whose DataId is
            // SM-SPRING; other stores still see the headquarters title.
            Seed("TJ_WisdomStore_ChannelDetailsExpand", new { ChannelDetailsExpandId = "EXP-032", CustomerId = Customer("store032"), SpecialMainId = "SM-SPRING", ParamKey = "ActivityTitle", ParamValue = "本店春季上新" });
            var res = Call("store032", "GetChannelDetailList", new { ChannelCode = "1" });
            // Details follow SortCode, so the retitled spring detail comes before the winter one.
            Assert.Equal(new[] { "本店春季上新", "冬季清仓" }, res["Data"].Select(t => (string)t["Title"]));
            // IsExpired compares each EndDate with now: spring ends in 30 days and gives 0, winter
            // ended 30 days ago and gives 1.
            Assert.Equal(new[] { 0, 1 }, res["Data"].Select(t => (int)t["IsExpired"]));
            Assert.Equal("活动频道不能为空！", (string)Call("store032", "GetChannelDetailList", new { })["Msg"]);
        }

        [Fact]
        public void EditChannelDetailModelGivesTheStoreItsOwnChannel()
        {
            SeedChannels();
            // Editing a headquarters detail gives the store its own copy of channel 1 rather than
            // changing the headquarters rows.
            Assert.Equal(0, (int)Call("store033", "EditChannelDetailModel", new { ChannelDetailId = "CD-SPRING", Title = "夏季上新" })["Code"]);
            var channel = Call("store033", "GetActiveChannelList", new { })["Data"].Single(t => (string)t["ChannelCode"] == "1");
            // After the edit, the channel with code 1 in this store's list is the store's copy,
            // carrying its customer id.
            Assert.Equal(Customer("store033"), (string)channel["CustomerId"]);
            var details = Call("store033", "GetChannelDetailList", new { ActiveChannelId = (string)channel["ActiveChannelId"] })["Data"];
            // The copy holds the edited detail and the copied winter detail; their order is not
            // asserted, so the titles are sorted before comparing.
            Assert.Equal(new[] { "冬季清仓", "夏季上新" }, details.Select(t => (string)t["Title"]).OrderBy(t => t));
            // Another store still reads the headquarters details unchanged, with the winter detail
            // last in SortCode order.
            Assert.Equal("冬季清仓", (string)Call("store034", "GetChannelDetailList", new { ChannelCode = "1" })["Data"].Last()["Title"]);
        }

        [Fact]
        public void EditSpecialMainModelAddsATopicToTheStoresChannel()
        {
            SeedChannels();
            // A topic without CoverPicture is refused with the upload-advert-image message.
            Assert.Equal("请上传广告图！", (string)Call("store035", "EditSpecialMainModel", new { ActiveChannelId = "AC-HQ-2", Title = "七夕" })["Msg"]);
            var res = Call("store035", "EditSpecialMainModel", new { ActiveChannelId = "AC-HQ-2", Title = "七夕", CoverPicture = "qixi.png", StyleExtendModels = new[] { new { BackgroundImage = "bg.png", BackgroundColor = "#fff" } } });
            Assert.Equal(0, (int)res["Code"]);
            var channel = Call("store035", "GetActiveChannelList", new { })["Data"].Single(t => (string)t["ChannelCode"] == "2");
            // The store's copy of channel 2 holds one detail, whose DataId is the id of the new
            // topic.
            string specialId = (string)Call("store035", "GetChannelDetailList", new { ActiveChannelId = (string)channel["ActiveChannelId"] })["Data"].Single()["DataId"];
            var special = Call("store035", "GetSpecialMainModel", new { SpecialMainId = specialId })["Data"];
            Assert.Equal("七夕", (string)special["Title"]);
            Assert.Equal("bg.png", (string)special["SpecialStyleDetailsModels"].Single()["BackgroundImage"]);
            // The program sets DataCategory 11 on the style detail it saves from
            // StyleExtendModels.
            Assert.Equal(11, (int)special["SpecialStyleDetailsModels"].Single()["DataCategory"]);
        }

        [Fact]
        public void GetSpecialMainModelListGivesTheHeadquartersTopicsOfTheChannel()
        {
            SeedSpecials();
            // Only SM-WED is in channel 2 and category 1; SM-OTHER is in channel 3.
            var res = Call("store036", "GetSpecialMainModelList", new { ChannelCode = "2", CategoryId = 1 });
            Assert.Equal(new[] { "婚嫁专题" }, res["Data"].Select(t => (string)t["Title"]));
        }

        [Fact]
        public void GetSpecialMainModelGivesTheTopicAndNeedsAnId()
        {
            SeedSpecials();
            // An empty SpecialMainId and an unknown one give two different messages.
            Assert.Equal("STY-1", (string)Call("store037", "GetSpecialMainModel", new { SpecialMainId = "SM-WED" })["Data"]["StyleMainId"]);
            Assert.Equal("专题ID不能为空！", (string)Call("store037", "GetSpecialMainModel", new { })["Msg"]);
            Assert.Equal("专题不存在，请重新打开！", (string)Call("store037", "GetSpecialMainModel", new { SpecialMainId = "SM-NONE" })["Msg"]);
        }

        [Fact]
        public void GetSpecialStyleMainModelListGivesTheTopicsStyle()
        {
            SeedSpecials();
            // Only STY-1, the style of SM-WED, comes back, though STY-2 is seeded too.
            Assert.Equal(new[] { "白鹭" }, Call("store038", "GetSpecialStyleMainModelList", new { SpecialMainId = "SM-WED" })["Data"].Select(t => (string)t["StyleName"]));
        }

        [Fact]
        public void GetSpecialStaticMainListGivesTheChannelsTemplates()
        {
            SeedSpecials();
            // Only the template seeded for channel 2 comes back; with no ChannelCode the call is
            // refused.
            Assert.Equal(new[] { "SSM-1" }, Call("store039", "GetSpecialStaticMainList", new { ChannelCode = "2" })["Data"].Select(t => (string)t["SpecialStaticMainId"]));
            Assert.Equal("活动频道不能为空！", (string)Call("store039", "GetSpecialStaticMainList", new { })["Msg"]);
        }

        [Fact]
        public void GetSpecialStaticMainModelGivesTheTemplateWithItsDetails()
        {
            SeedSpecials();
            // CoverPicture is filled from the template's BackPicture column.
            var res = Call("store040", "GetSpecialStaticMainModel", new { SpecialStaticMainId = "SSM-1" })["Data"];
            Assert.Equal("back.png", (string)res["CoverPicture"]);
            // SSD-2 is seeded before SSD-1, yet Au9999 comes first because of SortCode, and the
            // disabled SSD-3 is left out.
            Assert.Equal(new[] { "Au9999", "Pt950" }, res["SpecialStaticDetailModels"].Select(t => (string)t["DataId"]));
        }

        #endregion

        #region 皮肤样式、主题颜色

        [Fact]
        public void GetAPPSkinStyleListListsTheStylesMarksTheOneInUseAndGivesTheStoreItsOwnSkin()
        {
            SeedSkins();
            // STYLE-A is marked DefaultMark because SKIN-RED's APPSkinStyleInfo detail names it.
            var res = Call("store041", "GetAPPSkinStyleList", null)["Data"];
            Assert.Equal(new[] { "STYLE-A", "STYLE-B" }, res["StyleList"].Select(t => (string)t["StyleId"]));
            Assert.Equal(new[] { true, false }, res["StyleList"].Select(t => (bool)t["DefaultMark"]));
            Assert.False((bool)res["IsBrand"]);
            // Calling the style list alone leaves the store on its own skin copy (SystemMark 0).
            Assert.Equal(0, (int)Call("store041", "GetCustomerAPPSkin", new { })["Data"]["SystemMark"]);
        }

        [Fact]
        public void SaveAPPSkinStyleSavesTheSettingsThatGetAPPSkinStyleModelReads()
        {
            SeedSkins();
            // Before any save each setting shows its default: StoreSignBar's default "2" is looked
            // up in its ParamValues JSON and gives the label 居左.
            var before = Call("store042", "GetAPPSkinStyleModel", new { StyleId = "STYLE-A" })["Data"]["APPSkinStyleItem"];
            Assert.Equal(new[] { "StoreSignBar", "NavigationBar", "HotArea" }, before.Select(t => (string)t["ParamKey"]));
            // Labels are read from the "Lable" key, spelled as it is stored in ParamValues.
            Assert.Equal("居左", (string)before.First()["Label"]);
            // Saving value "1" for StoreSignBar makes the same lookup give 居中; the other settings
            // keep their defaults.
            Assert.True((bool)Call("store042", "SaveAPPSkinStyle", new { StyleId = "STYLE-A", ParamSettings = new[] { new { Key = "StoreSignBar", Value = "1" } } })["Data"]);
            var after = Call("store042", "GetAPPSkinStyleModel", new { StyleId = "STYLE-A" })["Data"]["APPSkinStyleItem"].First();
            Assert.Equal("1", (string)after["ParamValue"]);
            Assert.Equal("居中", (string)after["Label"]);
        }

        [Fact]
        public void RecoveryDefaultDropsTheStoresSettings()
        {
            SeedSkins();
            // A saved setting is written first, and the label check below confirms it took effect
            // before the restore.
            Call("store043", "SaveAPPSkinStyle", new { StyleId = "STYLE-A", ParamSettings = new[] { new { Key = "StoreSignBar", Value = "1" } } });
            Assert.Equal("居中", (string)Call("store043", "GetAPPSkinStyleModel", new { StyleId = "STYLE-A" })["Data"]["APPSkinStyleItem"].First()["Label"]);
            Assert.Equal("操作成功！", (string)Call("store043", "RecoveryDefault", new { StyleId = "STYLE-A" })["Msg"]);
            // After RecoveryDefault the store's saved value is gone and the label falls back to
            // the default "2" → 居左.
            Assert.Equal("居左", (string)Call("store043", "GetAPPSkinStyleModel", new { StyleId = "STYLE-A" })["Data"]["APPSkinStyleItem"].First()["Label"]);
        }

        [Fact]
        public void UpdateAPPSkinStyleChangesTheStyleInUse()
        {
            SeedSkins();
            // Switching the store to STYLE-B makes GetAPPSkinStyleToC read STYLE-B's defaults:
            // StoreSignBar "1" gives ShopTipsType 1 and NavigationBar "3" gives NavigationType 3.
            Assert.Equal("操作成功！", (string)Call("store044", "UpdateAPPSkinStyle", new { StyleId = "STYLE-B" })["Msg"]);
            var res = Call("store044", "GetAPPSkinStyleToC", null)["Data"];
            Assert.Equal("STYLE-B", (string)res["StyleId"]);
            Assert.Equal(1, (int)res["ShopTipsType"]);
            Assert.Equal(3, (int)res["NavigationType"]);
        }

        [Fact]
        public void GetThemeColorListGivesTheColoursAndTheOneInUse()
        {
            SeedSkins();
            var res = Call("store045", "GetThemeColorList", null)["Data"];
            // The colour in use is ThemeColor_Red, the ValueA of SKIN-RED's style detail.
            Assert.Equal("ThemeColor_Red", (string)res["DefaultValue"]);
            Assert.Equal(new[] { "ThemeColor_Red", "ThemeColor_Gold" }, res["ThemeColorList"].Select(t => (string)t["Id"]));
            // Colours follow SortCode, and each Value is parsed from its JSON ParameterValue; gold
            // comes last with #C9A063.
            Assert.Equal("#C9A063", (string)res["ThemeColorList"].Last()["Value"]["MainColor"]);
        }

        [Fact]
        public void UpdateThemeColorSetsTheColourAndTheDefaultSkinRestoresIt()
        {
            SeedSkins();
            // A known colour code is saved and read back as the one in use.
            Assert.True((bool)Call("store046", "UpdateThemeColor", new { ThemeColorCode = "ThemeColor_Gold" })["Data"]);
            Assert.Equal("ThemeColor_Gold", (string)Call("store046", "GetThemeColorList", null)["Data"]["DefaultValue"]);
            // An empty colour code is refused with Data false instead of an error message.
            Assert.False((bool)Call("store046", "UpdateThemeColor", new { ThemeColorCode = "" })["Data"]);
            string own = (string)Call("store046", "GetCustomerAPPSkin", new { })["Data"]["APPSkinId"];
            // Restoring the default from the store's current skin goes back to SKIN-RED, and with
            // it the colour goes back to red.
            Assert.Equal("SKIN-RED", (string)Call("store046", "SetDefaultAPPSkin", new { SearchString = own })["Data"]["APPSkinId"]);
            Assert.Equal("ThemeColor_Red", (string)Call("store046", "GetThemeColorList", null)["Data"]["DefaultValue"]);
        }

        [Fact]
        public void ShopTipsRecoveryDefaultGivesTheDefaultShopSignBackground()
        {
            // The default shop-sign background is read from a config row under this fixed
            // CommonConfigId, so the row must carry this exact value.
            Seed("TJ_WisdomStore_CommonConfigDetail", new { ConfigDetailId = "CFG-SIGN", CommonConfigId = "E8022079-BB9A-43D4-9711-223A23691F74", ParameterCode = "StoreSignBackGroundImg", ParameterValue = "sign-bg.png", DeleteMark = 0 });
            Assert.Equal("sign-bg.png", (string)Call("store047", "ShopTipsRecoveryDefault", null)["Data"]);
        }

        #endregion

        #region 频道活动列表、专题详情

        [Fact]
        public void EditChannelDetailListSortsTheStoresCopyOfTheChannel()
        {
            SeedChannels();
            // CD-OTHER sits in channel AC-HQ-2, unlike the spring and winter details in AC-HQ-1;
            // it is used to mix two channels in one request.
            Seed("TJ_WisdomStore_ChannelDetails", new { ChannelDetailId = "CD-OTHER", ActiveChannelId = "AC-HQ-2", DataCategory = 1, DataId = "SM-OTHER", Title = "别的频道", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            // The request order sets the new sort order, winter before spring, and the store gets
            // its own copy of channel 1.
            Assert.Equal("操作成功！", (string)Call("store048", "EditChannelDetailList", new { ResChannelDetailModels = new[] { new { ChannelDetailId = "CD-WINTER" }, new { ChannelDetailId = "CD-SPRING" } } })["Msg"]);
            var channel = Call("store048", "GetActiveChannelList", new { })["Data"].Single(t => (string)t["ChannelCode"] == "1");
            Assert.Equal(Customer("store048"), (string)channel["CustomerId"]);
            Assert.Equal(new[] { "冬季清仓", "春季上新" }, Call("store048", "GetChannelDetailList", new { ActiveChannelId = (string)channel["ActiveChannelId"] })["Data"].Select(t => (string)t["Title"]));
            // Details from two different channels in one request are refused with the
            // one-channel-only message.
            Assert.Equal("编辑频道活动时频道只能有一个！", (string)Call("store048", "EditChannelDetailList", new { ResChannelDetailModels = new[] { new { ChannelDetailId = "CD-WINTER" }, new { ChannelDetailId = "CD-OTHER" } } })["Msg"]);
            // An empty list is refused with the data-does-not-exist message and nothing changes.
            Assert.Equal("数据不存在，未修改！", (string)Call("store048", "EditChannelDetailList", new { ResChannelDetailModels = new object[0] })["Msg"]);
        }

        [Fact]
        public void GetSpecialMainFatModelListGivesTheTopicsWithTheirColumnsAndStyle()
        {
            SeedSpecials();
            // Channel 2 has one topic; the existing comment below explains why its gold column is
            // missing.
            var topic = Call("store049", "GetSpecialMainFatModelList", new { ChannelCode = "2" })["Data"].Single();
            Assert.Equal("婚嫁专题", (string)topic["Title"]);
            // 收盘价转3.9 开着（未设权限时），足金栏目不显示
            Assert.Equal(new[] { "CAT-RING" }, topic["SpecialTypeModelList"].Select(t => (string)t["DataId"]));
            // The topic comes with its style main model and that style's first background,
            // egret.png.
            Assert.Equal("CategoryId", (string)topic["SpecialStyleMainModel"]["SearchKey"]);
            Assert.Equal("egret.png", (string)topic["SpecialStyleDetailsModel"]["BackgroundImage"]);
        }

        [Fact]
        public void GetSpecialMainFatModelListKeepsATopicWithoutAnEndDate()
        {
            SeedSpecials();
            // SM-OPEN has a StartDate of yesterday and no EndDate; channel 12 is used by no other
            // seed, so Single below finds only this topic.
            Seed("TJ_WeChat_SpecialMain", new { SpecialMainId = "SM-OPEN", CustomerId = "", ChannelCode = "12", CategoryId = 1, Title = "长期专题", StyleMainId = "STY-1", StartDate = DateTime.Now.AddDays(-1), EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WeChat_SpecialType", new { SpecialTypeId = "ST-OPEN", SpecialMainId = "SM-OPEN", CategoryId = 1, ChannelCode = "12", DataCategory = 2, EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WeChat_SpecialDetails", new { SpecialDetailsId = "SD-OPEN", SpecialTypeId = "ST-OPEN", CategoryId = 1, ChannelCode = "12", DataId = "CAT-RING", EnabledMark = 1, DeleteMark = 0 });
            Assert.Equal("长期专题", (string)Call("store054", "GetSpecialMainFatModelList", new { ChannelCode = "12" })["Data"].Single()["Title"]);
        }

        [Fact]
        public void GetSpecialMainFatModelGivesOneTopicWithItsColumns()
        {
            SeedSpecials();
            // The single-topic call also leaves out the gold column and keeps only CAT-RING.
            var topic = Call("store050", "GetSpecialMainFatModel", new { SpecialMainId = "SM-WED" })["Data"];
            Assert.Equal("白鹭", (string)topic["SpecialStyleMainModel"]["StyleName"]);
            Assert.Equal(new[] { "CAT-RING" }, topic["SpecialTypeModelList"].Select(t => (string)t["DataId"]));
            Assert.Equal("专题ID不能为空！", (string)Call("store050", "GetSpecialMainFatModel", new { })["Msg"]);
        }

        [Fact]
        public void GetSpecialStaticMainFatModelKeepsOnlyTheStoresProducts()
        {
            // The store's customer id is read first so that its product can be seeded under it.
            string customer = Customer("store052");
            program.SeedPriceSystem();
            program.SeedProduct("P-052", customer, "古法手镯", 1);
            // A second product under another customer id is seeded to check that it gets filtered
            // out.
            program.SeedProduct("P-OTHER", "C-OTHER", "别家的", 1);
            Seed("TJ_WisdomStore_SpecialStaticMain", new { SpecialStaticMainId = "SSM-52", CustomerId = "", ChannelCode = "7", Title = "国潮", BackPicture = "guochao.png", EnabledMark = 1, DeleteMark = 0 });
            Seed("TJ_WisdomStore_SpecialStaticDetails", new { SpecialStaticDetailId = "SSD-52A", SpecialStaticMainId = "SSM-52", DataCategoryId = 1, DataId = "P-052", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_SpecialStaticDetails", new { SpecialStaticDetailId = "SSD-52B", SpecialStaticMainId = "SSM-52", DataCategoryId = 1, DataId = "P-OTHER", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            // The template of channel 7 lists both products, but only the store's own one is
            // returned.
            var res = Call("store052", "GetSpecialStaticMainFatModel", new { ChannelCode = "7" });
            Assert.Equal("国潮", (string)res["Data"]["Title"]);
            var detail = res["Data"]["SpecialStaticDetailModels"].Single();
            Assert.Equal("P-052", (string)detail["DataId"]);
            // Product details carry SearchKey productDetail.
            Assert.Equal("productDetail", (string)detail["SearchKey"]);
            // Channel 8 has no template, so the call gives the no-data message.
            Assert.Equal("查无数据！", (string)Call("store052", "GetSpecialStaticMainFatModel", new { ChannelCode = "8" })["Msg"]);
        }

        [Fact]
        public void GetSpecialStyleDetailsModelListGivesTheStylesDetailsAndNeedsAStyle()
        {
            SeedSpecials();
            // Only STY-1's detail comes back; without StyleMainId the call is refused.
            Assert.Equal(new[] { "egret.png" }, Call("store053", "GetSpecialStyleDetailsModelList", new { StyleMainId = "STY-1" })["Data"].Select(t => (string)t["BackgroundImage"]));
            Assert.Equal("风格ID不能为空！", (string)Call("store053", "GetSpecialStyleDetailsModelList", new { })["Msg"]);
        }

        [Fact]
        public void GetSpecialMainFatModelListApiAnswersTheErrorOfItsUnreadableRequest()
        {
            // 该操作按 XML 形式读取请求消息再当 JSON 解析，程序的异常处理给出解析错误
            var res = Call("store051", "GetSpecialMainFatModelListApi", null);
            // Code 2002 with a Msg about parsing is the program's error answer that the existing
            // comment describes.
            Assert.Equal(2002, (int)res["Code"]);
            Assert.Contains("parsing", (string)res["Msg"]);
        }

        [Fact]
        public void GetSpecialMainModelGivesTheTopicsTypes()
        {
            SeedSpecials();
            var types = Call("store060", "GetSpecialMainModel", new { SpecialMainId = "SM-WED" })["Data"]["SpecialTypeModelList"];
            // Unlike the fat-model lists, this call keeps the gold column; the columns follow
            // SortCode, gold (1) before ring (2).
            Assert.Equal(new[] { GoldTypeId9999, "CAT-RING" }, types.Select(t => (string)t["DataId"]));
        }

        [Fact]
        public void UpdateClientSaleRateAddFeeLeavesAnotherStoresFee()
        {
            // The fee is seeded and added by store061, and then targeted by store062.
            SeedSaleRate("store061", "SR-061");
            Call("store061", "UpdateClientSaleRateAddFee", new { SaleRateId = "SR-061", ProcessFeeName = "足金工费", ProcessFee = 10m });
            string id = (string)Call("store061", "GetResClientSaleRateAddFee", new { SaleRateId = "SR-061" })["Data"].Single()["SaleRateAddFeeId"];
            // store062 names store061's fee id; the change is refused with the request-data error.
            Assert.Equal("工费修改请求数据异常", (string)Call("store062", "UpdateClientSaleRateAddFee", new { SaleRateAddFeeId = id, SaleRateId = "SR-061", ProcessFee = 99m })["Msg"]);
            // The fee keeps store061's value of 10, so the refused call wrote nothing.
            Assert.Equal(10m, (decimal)Call("store061", "GetResClientSaleRateAddFee", new { SaleRateId = "SR-061" })["Data"].Single()["ProcessFee"]);
        }

        #endregion

        #region 数据

        /// <summary>
        /// Builds the two-part advert request; the content body wraps the title in a paragraph,
        /// which the advert tests compare against.
        /// </summary>
        private static object Ad(string title)
        {
            // The FileUrl sent here has a different host from the one the tests later read back.
            return new
            {
                ResCommonAPPAD = new { Title = title, FileUrl = "http://bucket.storage.example/a.png" },
                ResActivityContentMain = new { Title = title, ContentWidth = "<p>" + title + "</p>" }
            };
        }

        /// <summary>
        /// Seeds two system skins (red is the default, category 1; gold is category 2) with their
        /// details, two styles with their settings and two theme colours; each run rewrites the
        /// same keys.
        /// </summary>
        private void SeedSkins()
        {
            Seed("TJ_WisdomStore_CommonAPPSkin", new { APPSkinId = "SKIN-RED", CategoryId = "1", SkinName = "经典红", SystemMark = 1, IsDefault = 1, EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_CommonAPPSkin", new { APPSkinId = "SKIN-GOLD", CategoryId = "2", SkinName = "典雅金", SystemMark = 1, IsDefault = 0, EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            Seed("TJ_WisdomStore_CommonAPPSkinDetail", new { APPSkinDetailId = "D-RED-AD", APPSkinId = "SKIN-RED", ScenesId = "HomeAdsImages", SkinModel = 1, SkinValue = "ad-red.png", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_CommonAPPSkinDetail", new { APPSkinDetailId = "D-RED-BRAND", APPSkinId = "SKIN-RED", ScenesId = "BrandInfo", ValueB = "金店", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            // This detail ties SKIN-RED to STYLE-A (SkinValue) and to the red theme colour
            // (ValueA).
            Seed("TJ_WisdomStore_CommonAPPSkinDetail", new { APPSkinDetailId = "D-RED-STYLE", APPSkinId = "SKIN-RED", ScenesId = "APPSkinStyleInfo", SkinValue = "STYLE-A", ValueA = "ThemeColor_Red", EnabledMark = 1, DeleteMark = 0, SortCode = 3 });
            Seed("TJ_WisdomStore_CommonAPPSkinDetail", new { APPSkinDetailId = "D-GOLD-BRAND", APPSkinId = "SKIN-GOLD", ScenesId = "BrandInfo", ValueB = "金店", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_APPSkinStyle", new { StyleId = "STYLE-A", CategoryId = "Style_A", StyleName = "简约", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_APPSkinStyle", new { StyleId = "STYLE-B", CategoryId = "Style_B", StyleName = "奢华", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            // The style settings are seeded in the order STYLE-B, then STYLE-A; they come back in
            // SortCode order within each style.
            Seed("TJ_WisdomStore_APPSkinStyleDetail", new { ParamId = "P-B-BAR", StyleId = "STYLE-B", ParamKey = "StoreSignBar", Title = "店招", DefaultValue = "1", ParamValues = "[{\"Id\":\"1\",\"Lable\":\"居中\"}]", DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_APPSkinStyleDetail", new { ParamId = "P-B-NAV", StyleId = "STYLE-B", ParamKey = "NavigationBar", Title = "导航", DefaultValue = "3", DeleteMark = 0, SortCode = 2 });
            // ParamValues maps setting ids to labels: "1" → 居中, "2" → 居左; the default "2" gives
            // 居左.
            Seed("TJ_WisdomStore_APPSkinStyleDetail", new { ParamId = "P-BAR", StyleId = "STYLE-A", ParamKey = "StoreSignBar", Title = "店招", DefaultValue = "2", ParamValues = "[{\"Id\":\"1\",\"Lable\":\"居中\"},{\"Id\":\"2\",\"Lable\":\"居左\"}]", DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_APPSkinStyleDetail", new { ParamId = "P-NAV", StyleId = "STYLE-A", ParamKey = "NavigationBar", Title = "导航", DefaultValue = "1", DeleteMark = 0, SortCode = 2 });
            Seed("TJ_WisdomStore_APPSkinStyleDetail", new { ParamId = "P-THEME", StyleId = "STYLE-A", ParamKey = "ThemeColor", Title = "主题色", DefaultValue = "ThemeColor_Red", DeleteMark = 0, SortCode = 3 });
            Seed("TJ_WisdomStore_APPSkinStyleDetail", new { ParamId = "P-HOT", StyleId = "STYLE-A", ParamKey = "HotArea", Title = "热区", DefaultValue = "0", DeleteMark = 0, SortCode = 4 });
            // The theme colour rows carry ThemeColorId so that the colour lookups find them;
            // ParameterValue is a JSON object with MainColor.
            Seed("TJ_WisdomStore_CommonConfigDetail", new { ConfigDetailId = "CFG-RED", CommonConfigId = ThemeConfigId, ParameterCode = "ThemeColor_Red", ParameterName = "中国红", ParameterValue = "{\"MainColor\":\"#E60012\"}", DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_CommonConfigDetail", new { ConfigDetailId = "CFG-GOLD", CommonConfigId = ThemeConfigId, ParameterCode = "ThemeColor_Gold", ParameterName = "香槟金", ParameterValue = "{\"MainColor\":\"#C9A063\"}", DeleteMark = 0, SortCode = 2 });
        }

        private void SeedRoles()
        {
            // Three roles; the pay role is enabled but still hidden from stores without a pay-info
            // row, and MarketMsgPushMark starts off (StatusMark 0).
            Seed("TJ_WisdomStore_CustomerRole", new { CustomerRoleId = "ROLE-WXPAY", ChannelId = "WxPayMark", StatusMark = 1, EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_CustomerRole", new { CustomerRoleId = "ROLE-MARKET", ChannelId = "MarketMsgPushMark", StatusMark = 0, EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            Seed("TJ_WisdomStore_CustomerRole", new { CustomerRoleId = "ROLE-SYS", ChannelId = "SysMsgPushMark", StatusMark = 1, EnabledMark = 1, DeleteMark = 0, SortCode = 3 });
        }

        private void SeedSaleRate(string login, string id)
        {
            // Calls Customer, which logs the store in and may add a probe notice before the rate
            // row is written.
            Seed("TJ_WisdomStore_ClientSaleRate", new { SaleRateId = id, StoreCustomerId = Customer(login), GoldTypeFeeId = "Au9999", SaleRateType = 1, UnitGoldPriceMode = 1, SaleRate = 1.2m, DeleteMark = 0 });
        }

        private void SeedChannels()
        {
            // Dates are taken relative to now, so the spring detail is running and the winter one
            // has ended whenever the tests run.
            var now = DateTime.Now;
            Seed("TJ_WisdomStore_ActiveChannels", new { ActiveChannelId = "AC-HQ-1", ChannelCode = "1", ChannelName = "新品", CustomerId = "", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_ActiveChannels", new { ActiveChannelId = "AC-HQ-2", ChannelCode = "2", ChannelName = "专题", CustomerId = "", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            // AC-HQ-9 is seeded but never listed, which lets the list test check that it is left
            // out.
            Seed("TJ_WisdomStore_ActiveChannels", new { ActiveChannelId = "AC-HQ-9", ChannelCode = "9", ChannelName = "其他", CustomerId = "", EnabledMark = 1, DeleteMark = 0, SortCode = 3 });
            Seed("TJ_WisdomStore_ChannelDetails", new { ChannelDetailId = "CD-SPRING", ActiveChannelId = "AC-HQ-1", DataCategory = 1, DataId = "SM-SPRING", Title = "春季上新", StartDate = now.AddDays(-1), EndDate = now.AddDays(30), EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_ChannelDetails", new { ChannelDetailId = "CD-WINTER", ActiveChannelId = "AC-HQ-1", DataCategory = 1, DataId = "SM-WINTER", Title = "冬季清仓", StartDate = now.AddDays(-90), EndDate = now.AddDays(-30), EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
        }

        private void SeedSpecials()
        {
            // Topics and templates with an empty CustomerId are the headquarters rows that every
            // store reads.
            Seed("TJ_WeChat_SpecialMain", new { SpecialMainId = "SM-WED", CustomerId = "", ChannelCode = "2", CategoryId = 1, Title = "婚嫁专题", StyleMainId = "STY-1", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WeChat_SpecialMain", new { SpecialMainId = "SM-OTHER", CustomerId = "", ChannelCode = "3", CategoryId = 1, Title = "别的渠道", StyleMainId = "STY-1", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            // SM-WED has two columns: the gold column (DataCategory 5, SortCode 1) and the ring
            // column (DataCategory 2, SortCode 2).
            Seed("TJ_WeChat_SpecialType", new { SpecialTypeId = "ST-GOLD", SpecialMainId = "SM-WED", CategoryId = 1, ChannelCode = "2", DataCategory = 5, EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WeChat_SpecialDetails", new { SpecialDetailsId = "SD-GOLD", SpecialTypeId = "ST-GOLD", CategoryId = 1, ChannelCode = "2", DataId = GoldTypeId9999, EnabledMark = 1, DeleteMark = 0 });
            Seed("TJ_WeChat_SpecialType", new { SpecialTypeId = "ST-RING", SpecialMainId = "SM-WED", CategoryId = 1, ChannelCode = "2", DataCategory = 2, EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            Seed("TJ_WeChat_SpecialDetails", new { SpecialDetailsId = "SD-RING", SpecialTypeId = "ST-RING", CategoryId = 1, ChannelCode = "2", DataId = "CAT-RING", EnabledMark = 1, DeleteMark = 0 });
            Seed("TJ_WisdomStore_SpecialStyleMain", new { StyleMainId = "STY-1", StyleName = "白鹭", ChannelId = 1, DeleteMark = 0 });
            Seed("TJ_WisdomStore_SpecialStyleDetails", new { StyleDetailsId = "STYD-1", StyleMainId = "STY-1", ChannelId = 1, DataCategory = 1, BackgroundImage = "egret.png", DeleteMark = 0 });
            Seed("TJ_WisdomStore_SpecialStyleMain", new { StyleMainId = "STY-2", StyleName = "青瓷", ChannelId = 1, DeleteMark = 0 });
            Seed("TJ_WisdomStore_SpecialStaticMain", new { SpecialStaticMainId = "SSM-1", CustomerId = "", ChannelCode = "2", Title = "金秋", BackPicture = "back.png", EnabledMark = 1, DeleteMark = 0 });
            // SSD-2 is written before SSD-1 to show that the results follow SortCode, not
            // insertion order; SSD-3 is disabled.
            Seed("TJ_WisdomStore_SpecialStaticDetails", new { SpecialStaticDetailId = "SSD-2", SpecialStaticMainId = "SSM-1", DataCategoryId = 5, DataId = "Pt950", EnabledMark = 1, DeleteMark = 0, SortCode = 2 });
            Seed("TJ_WisdomStore_SpecialStaticDetails", new { SpecialStaticDetailId = "SSD-1", SpecialStaticMainId = "SSM-1", DataCategoryId = 5, DataId = "Au9999", EnabledMark = 1, DeleteMark = 0, SortCode = 1 });
            Seed("TJ_WisdomStore_SpecialStaticDetails", new { SpecialStaticDetailId = "SSD-3", SpecialStaticMainId = "SSM-1", DataCategoryId = 5, DataId = "Off", EnabledMark = 0, DeleteMark = 0, SortCode = 3 });
        }

        #endregion

        #region 调用

        /// <summary>
        /// Calls a ClientService operation as the logged-in store (parameter named "data" unless said otherwise).
        /// </summary>
        private JObject Call(string login, string operation, object data, string parameter = "data")
        {
            // The first call for a login logs in and stores the token; every later call from any
            // test reuses it.
            string token = tokens.GetOrAdd(login, name => (string)program.LogIn(name)["Token"]);
            if (parameter == "data")
                return program.Post("ClientService", operation, data, token: token);
            // The same time string goes into both the Sign and the Time header; it uses the
            // current culture's ToString format.
            string time = RunningProgram.Now().ToString();
            // Sign is the MD5 of the upper-cased string
            // "Token=<token>AppId=21Time=<time>AppSecret=<secret>", with the parts in that order.
            // The AppId, Time and Token headers below must carry exactly the values used here.
            string sign = RunningProgram.Md5(("Token=" + token + "AppId=21Time=" + time + "AppSecret=" + program.AppSecret).ToUpper());
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Headers["Token"] = token;
                client.Headers["AppId"] = "21";
                client.Headers["Time"] = time;
                client.Headers["Sign"] = sign;
                // Wraps the data under the parameter name, e.g.
                // {"input":{"StartTime":"09:30","EndTime":"21:00"}} for SetBusinessHours.
                string body = JsonConvert.SerializeObject(new Dictionary<string, object> { { parameter, data } });
                // UploadString posts to the operation on the local port, and the reply is parsed
                // as JSON; WebClient throws if the status is not a success.
                return JObject.Parse(client.UploadString($"http://127.0.0.1:{program.Port}/ClientService.svc/{operation}", body));
            }
        }

        /// <summary>
        /// The store's customer id, as the program knows it (read back from a probe notice of that store).
        /// </summary>
        private string Customer(string login)
        {
            // A store's customer id is read off one of its notices, so the store needs at least
            // one notice.
            var notices = Call(login, "GetClientNotices", new { })["Data"];
            if (!notices.Any())
            {
                // When the store has no notice, a probe notice is added, which then stays in its
                // notice list.
                Call(login, "AddClientNotice", new { Notice = "probe", EnabledMark = 1 });
                notices = Call(login, "GetClientNotices", new { })["Data"];
            }
            // Every notice of a store carries the same StoreCustomerId, so the first one is
            // enough.
            return (string)notices.First()["StoreCustomerId"];
        }

        /// <summary>
        /// Puts a row in a table (made with the row's columns if it does not exist yet; the program adds the rest).
        /// </summary>
        private void Seed(string table, object row)
        {
            // Columns follow the property order of the anonymous row; every seed row puts its id
            // first, since the first column becomes the key.
            var props = row.GetType().GetProperties();
            // string and DateTime map to TEXT, decimal to NUMERIC, and anything else (the ints
            // here) to INTEGER.
            string Type(Type t) => t == typeof(string) || t == typeof(DateTime) ? "TEXT" : t == typeof(decimal) ? "NUMERIC" : "INTEGER";
            // Strings are quoted with inner quotes doubled (it's → 'it''s'); dates are written
            // with an invariant millisecond pattern, and numbers invariantly, so 1.2m becomes 1.2
            // in any culture.
            string Value(object v) => v is string s ? "'" + s.Replace("'", "''") + "'"
                : v is DateTime d ? "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'"
                : Convert.ToString(v, CultureInfo.InvariantCulture);
            // A missing table is created with every column of this row, and the first column is
            // made the primary key.
            program.Sql($"CREATE TABLE IF NOT EXISTS \"{table}\" ({string.Join(", ", props.Select((p, i) => "\"" + p.Name + "\" " + Type(p.PropertyType) + (i == 0 ? " PRIMARY KEY" : "")))})");
            // On an existing table, each non-key column is added in case an earlier seed made the
            // table without it; the key column is skipped because the table always has it.
            foreach (var p in props.Skip(1))
            {
                try
                {
                    // Adding a column that already exists throws, and the catch below swallows
                    // that, so repeated seeds go on.
                    program.Sql($"ALTER TABLE \"{table}\" ADD COLUMN \"{p.Name}\" {Type(p.PropertyType)}");
                }
                catch (Exception)
                {
                    // 列已有
                }
            }
            // INSERT OR REPLACE overwrites a row with the same primary key, so the helpers that
            // several tests call rewrite their rows instead of failing on duplicates.
            program.Sql($"INSERT OR REPLACE INTO \"{table}\" ({string.Join(", ", props.Select(p => "\"" + p.Name + "\""))}) VALUES ({string.Join(", ", props.Select(p => Value(p.GetValue(row))))})");
        }

        #endregion
    }
}
