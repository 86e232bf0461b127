/*
 * Exercises the StoreDataV2 service end to end. Each test logs in under its own name on the shared
 * RunningProgram fixture, seeds rows through raw SQL or the fixture's helpers, and posts
 * operations with that login's token. It then asserts on the Code, Msg and Data of the JSON
 * answer. Call is the single entry for authenticated posts, while Store, StockedStore, ErpData and
 * ProductColumns prepare the products, stock, ERP tables and product columns that pricing and
 * browsing read. One program and database serve every test in the class, so most ids carry the
 * login name and the setup statements tolerate running more than once. Prices are checked against
 * a base gold price of 500 plus the store's add value of 20, giving 520 per gram.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The StoreDataV2 service's operations (price systems, gold prices, products, collections, browsing), through the running program.
    /// </summary>
    public class StoreDataV2Tests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Service name passed to every post this class makes, whether through Call or directly.
        /// </summary>
        private const string Service = "StoreDataV2";

        /// <summary>
        /// Shared across all tests of the class by xUnit's IClassFixture, so rows any test inserts
        /// stay visible to the others.
        /// </summary>
        private readonly RunningProgram program;

        /// <summary>
        /// xUnit builds a new instance for each test, so SeedPriceSystem runs before every test
        /// against the same program. It must therefore tolerate being called again on data it has
        /// already seeded.
        /// </summary>
        public StoreDataV2Tests(RunningProgram program)
        {
            this.program = program;
            program.SeedPriceSystem();
        }

        /// <summary>
        /// Sends the login's Token with the request and substitutes an empty object for a null
        /// body, so an operation called without data still receives {}. The validation checks
        /// further down rely on exactly that empty body.
        /// </summary>
        private JObject Call(JObject login, string operation, object data = null)
        {
            return program.Post(Service, operation, data ?? new { }, token: (string)login["Token"]);
        }

        /// <summary>
        /// Finds the group of saved price systems whose Title is the custom-system title and
        /// returns its AddPriceSaveList. First throws if GetAddPriceSave answers no such group, so
        /// callers need a successful GetAddPriceSave answer.
        /// </summary>
        private static JToken Custom(JObject saves)
        {
            return saves["Data"]["AddPriceSave"].First(t => (string)t["Title"] == "自定义价格体系")["AddPriceSaveList"];
        }

        /// <summary>
        /// Logs in and seeds two products for that store, with ids P1-/P2- and goods numbers
        /// GN1-/GN2- followed by the login name. Tests then address them as, for example,
        /// "P1-v2-products" and "GN1-v2-products".
        /// </summary>
        private JObject Store(string loginName)
        {
            var login = program.LogIn(loginName);
            string store = (string)login["CustomerId"];
            program.SeedProduct("P1-" + loginName, store, "足金手镯", 1, "GN1-" + loginName);
            program.SeedProduct("P2-" + loginName, store, "足金项链", 2, "GN2-" + loginName);
            return login;
        }

        /// <summary>
        /// Creates three ERP tables if absent and fills them with fixed ids through INSERT OR
        /// IGNORE, so several tests can call it on the shared database without conflict. N-2 is
        /// stored with EnabledMark 0, which is why GetHelpNewsList is expected to return only N-1.
        /// The two categories share the GroupName used by the grouping checks, and their SortCode 1
        /// and 2 fix their listing order.
        /// </summary>
        private void ErpData()
        {
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_HelpNews (NewsId TEXT PRIMARY KEY, Title TEXT, Category TEXT, Content TEXT, EnabledMark INTEGER, CreateDate TEXT)");
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Classification (ClassificationId TEXT PRIMARY KEY, ClassificationName TEXT, ImageUrl TEXT, SortCode INTEGER)");
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Category (CategoryId TEXT PRIMARY KEY, ParentId TEXT, CategoryName TEXT, GroupName TEXT, ImageUrl TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR IGNORE INTO ERP_HelpNews (NewsId, Title, Content, EnabledMark) VALUES ('N-1', '如何下单', '步骤', 1), ('N-2', '旧闻', '停用', 0)");
            program.Sql("INSERT OR IGNORE INTO ERP_Classification (ClassificationId, ClassificationName, SortCode) VALUES ('cls-1', '古法金', 1)");
            program.Sql("INSERT OR IGNORE INTO ERP_Category (CategoryId, CategoryName, GroupName, SortCode) VALUES ('cat-1', '手镯', '款式', 1), ('cat-2', '戒指', '款式', 2)");
        }

        /// <summary>
        /// The product list and single product both carry the store's gold price of 520, that is
        /// 500 plus the add value of 20.
        /// </summary>
        [Fact]
        public void ProductListAndProductArePricedByTheStoresPriceSystem()
        {
            var login = Store("v2-products");

            // Filters by the two seeded ids so products left behind by other tests on the shared
            // database do not enter the result.
            var list = Call(login, "ProductList", new { ProductSearch = new { ProductId = new[] { "P1-v2-products", "P2-v2-products" } }, Pagination = new { Page = 1, Rows = 10 } });
            // Sorted before comparing, so the assertion does not depend on the order the service
            // returns rows in.
            Assert.Equal(new[] { "GN1-v2-products", "GN2-v2-products" }, list["Data"].Select(t => (string)t["GoodsNo"]).OrderBy(t => t));
            Assert.All(list["Data"], t => Assert.Equal(520, (double)t["GoldPrice"]));
            // The expected figure traces as (10 + 520) × 10 = 5300 for every listed product.
            Assert.All(list["Data"], t => Assert.Equal((10 + 520) * 10, (double)t["MaxSellPeice"]));

            var product = Call(login, "Product", new { ProductId = "P1-v2-products" })["Data"];
            Assert.Equal(("足金手镯", 520d), ((string)product["Title"], (double)product["GoldPrice"]));
            // An unknown product id is answered with the message rather than an exception.
            Assert.Equal("商品已下架。", (string)Call(login, "Product", new { ProductId = "no-such" })["Msg"]);
        }

        [Fact]
        public void ProductTopListAndBrowsedProductsArePricedProducts()
        {
            var login = Store("v2-tops");
            // Contains rather than an exact match, because the top list may hold products of other
            // tests.
            Assert.Contains(Call(login, "ProductTopList")["Data"], t => (string)t["GoodsNo"] == "GN1-v2-tops");

            // Saving a browse log makes the product appear in the browse history of Category 1
            // together with the nickname given here.
            Assert.Equal("保存成功", (string)Call(login, "SaveBrowseApiLog", new { ProductId = "P1-v2-tops", Category = 1, WechatId = "W-1", WechatNickName = "小王" })["Msg"]);
            // Single proves this store has exactly one history entry in Category 1, since the
            // login name is unique to this test.
            var history = Call(login, "GetBrowseHistory", new { Category = 1, Pagination = new { Page = 1, Rows = 10 } })["Data"].Single();
            Assert.Equal(("P1-v2-tops", "小王"), ((string)history["ProductId"], (string)history["WechatNickName"]));
            // The model reports a RowCnt per category; the entry for Category 1 counts the one
            // saved browse.
            Assert.Equal(1, (int)Call(login, "GetBrowseProductModel")["Data"].First(t => (int)t["Category"] == 1)["RowCnt"]);
            Assert.Equal("足金手镯", (string)Call(login, "GetBrowseProductData", new { Category = 1 })["Data"].Single()["WinProduct"]["Title"]);
            Assert.Equal("足金手镯", (string)Call(login, "GetBrowseProductData1", new { Category = 1 })["Data"].Single()["WinProduct"]["Title"]);
        }

        /// <summary>
        /// Without ErpData the ERP category and classification tables would be absent or empty, and
        /// the condition lists below would not match.
        /// </summary>
        [Fact]
        public void ConditionsCountTheProductsAndListTheErpCategories()
        {
            ErpData();
            var login = Store("v2-conditions");

            // The unfiltered count is asserted only as a lower bound, because the shared database
            // can hold products seeded by other tests.
            Assert.True((int)Call(login, "ProductListConditionNums", new { ProductSearch = new { } })["Data"]["GoodsNums"] >= 2);
            Assert.Equal(2, (int)Call(login, "ProductListConditionNums", new { ProductSearch = new { ProductId = new[] { "P1-v2-conditions", "P2-v2-conditions" } } })["Data"]["GoodsNums"]);
            // The inlay count is asked for a single product id and answers 1.
            Assert.Equal(1, (int)Call(login, "InlayProductListConditionNums", new { ProductSearch = new { ProductId = new[] { "P1-v2-conditions" } } })["Data"]["GoodsNums"]);

            var condition = Call(login, "ProductListCondition", new { ProductSearch = new { } })["Data"];
            // The order follows the SortCode values 1 and 2 that ErpData gives cat-1 and cat-2.
            Assert.Equal(new[] { "手镯", "戒指" }, condition["Categorys"].Select(t => (string)t["CategoryName"]));
            Assert.Equal("古法金", (string)condition["Classifications"].Single()["ClassificationName"]);
            var groups = Call(login, "ProductListConditionModel2")["Data"]["CategoryGroups"].Single();
            // Both ERP categories share one GroupName, so a single group with two entries is
            // expected.
            Assert.Equal(("款式", 2), ((string)groups["CategoryName"], groups["CategoryData"].Count()));
            Assert.Equal("款式", (string)Call(login, "IndexCategoryData")["Data"].Single()["CategoryName"]);
            // Both condition models include an item titled 金重 among their filter items.
            Assert.Contains(Call(login, "ProductListConditionModel", new { ProductSearch = new { } })["Data"]["WinProductListConditionItems"], t => (string)t["Title"] == "金重");
            Assert.Contains(Call(login, "InlayProductConditionModel", new { ProductSearch = new { } })["Data"]["WinProductListConditionItems"], t => (string)t["Title"] == "金重");
            // A body without ProductSearch is refused with the validation message instead of being
            // treated as an empty search.
            Assert.Equal("搜索参数不能为空！", (string)Call(login, "ProductListConditionModel", new { })["Msg"]);
        }

        [Fact]
        public void StockConditionsComeFromTheStockRows()
        {
            var login = Store("v2-stock");
            // Both stock tables are created here, if absent, with the columns the stock operations
            // read. The plain INSERTs that follow rely on no other test using the ids ST-1 and
            // ST-2.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_Stock (StockId TEXT PRIMARY KEY, ProductId TEXT, GoodsNo TEXT, Barcode TEXT, GoldWeight REAL, StockSize TEXT, StockNums INTEGER, EnabledMark INTEGER)");
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Stock (StockId TEXT PRIMARY KEY, ProductId TEXT, GoodsNo TEXT, Barcode TEXT, InnerNumber TEXT, GoldWeight REAL, CostPrice REAL, WorkFee REAL, SaleOtherFeePrice REAL, Nums INTEGER, StockSize TEXT, CertificateNo TEXT, StockTotalWeight REAL, MSWeight REAL, MSNums INTEGER, Color TEXT, Clarity TEXT, FSWeight REAL, FSNums INTEGER, EnabledMark INTEGER)");
            program.Sql("INSERT INTO TJ_WisdomStore_Stock (StockId, ProductId, GoodsNo, Barcode, GoldWeight, StockSize, StockNums, EnabledMark) VALUES ('ST-1', 'P1-v2-stock', 'GN1-v2-stock', 'BC-1', 10.2, '16', 2, 1), ('ST-2', 'P1-v2-stock', 'GN1-v2-stock', 'BC-2', 9.8, '17', 1, 1)");
            // The ERP rows mirror the two pieces in the store's stock table, with the same ids,
            // barcodes, weights and sizes.
            program.Sql("INSERT INTO ERP_Stock (StockId, ProductId, GoodsNo, Barcode, InnerNumber, GoldWeight, CostPrice, SaleOtherFeePrice, StockSize, StockTotalWeight, MSWeight, MSNums, FSWeight, FSNums, EnabledMark) VALUES ('ST-1', 'P1-v2-stock', 'GN1-v2-stock', 'BC-1', 'IN-1', 10.2, 0, 0, '16', 10.2, 0, 0, 0, 0, 1), ('ST-2', 'P1-v2-stock', 'GN1-v2-stock', 'BC-2', 'IN-2', 9.8, 0, 0, '17', 9.8, 0, 0, 0, 0, 1)");

            // The sizes come from the StockSize of the two stock rows, 16 and 17.
            Assert.Equal(new[] { "16", "17" }, Call(login, "ProductStockCondition", new { GoodsNo = "GN1-v2-stock" })["Data"]["SizeStrs"].Select(t => (string)t));
            // each piece priced by its own weight at the store's gold price (500 + 20)
            var stock = Call(login, "ProductStockList", new { GoodsNo = "GN1-v2-stock" })["Data"];
            // Traced: 9.8 × 520 = 5096 and 10.2 × 520 = 5304, sorted ascending before comparing.
            Assert.Equal(new[] { 5096d, 5304d }, stock.Select(t => (double)t["SellPrice"]).OrderBy(t => t));
            // Each of the three operations is called with an empty body, and each has its own
            // wording for a missing goods number.
            Assert.Equal("商品款号GoodsNo不能为空。", (string)Call(login, "ProductStockCondition", new { })["Msg"]);
            Assert.Equal("商品编号不能为空。", (string)Call(login, "ProductStockListV2", new { })["Msg"]);
            Assert.Equal("商品编号不能为空！", (string)Call(login, "InlayProductStockList", new { })["Msg"]);
        }

        [Fact]
        public void ProductStockListV2PricesEachPieceOfTheStyle()
        {
            var login = Store("v2-stock2");
            // Two pieces of the same style, of 10.2 g and 9.8 g, for ProductStockListV2 to price
            // one by one.
            program.Row("TJ_WisdomStore_Stock", new { StockId = "v2-stock2-1", ProductId = "P1-v2-stock2", GoodsNo = "GN1-v2-stock2", Barcode = "v2-stock2-BC1", GoldWeight = 10.2, StockNums = 1, EnabledMark = 1 });
            program.Row("TJ_WisdomStore_Stock", new { StockId = "v2-stock2-2", ProductId = "P1-v2-stock2", GoodsNo = "GN1-v2-stock2", Barcode = "v2-stock2-BC2", GoldWeight = 9.8, StockNums = 1, EnabledMark = 1 });
            // each piece found its price mechanism by the product's add-on and gold type: weight × (500 + 20)
            var stock = Call(login, "ProductStockListV2", new { GoodsNo = "GN1-v2-stock2" })["Data"];
            // Rounding to two places absorbs floating-point error in products such as 9.8 × 520,
            // so the comparison can use exact values.
            Assert.Equal(new[] { 5096d, 5304d }, stock.Select(t => System.Math.Round((double)t["SellPrice"], 2)).OrderBy(t => t));
        }

        [Fact]
        public void ErpListsAnswerTheirRows()
        {
            ErpData();
            var login = Store("v2-erp");
            var news = Call(login, "GetHelpNewsList", new { Pagination = new { page = 1, rows = 10 } })["Data"];
            // Single also proves that the disabled N-2 row is left out of the list.
            Assert.Equal("如何下单", (string)news.Single()["Title"]);
            Assert.Equal("古法金", (string)Call(login, "ClassificationList")["Data"].Single()["ClassificationName"]);
        }

        [Fact]
        public void PriceSettingsAreReadBack()
        {
            var login = program.LogIn("v2-settings");
            // Reads the buying categories of the system save seeded in the constructor, which
            // holds a single category with a single buying category.
            var category = Call(login, "GetProductCategorys", new { AddPriceSaveId = PriceSystem.SystemSaveId })["Data"].Single()["BuyCategoryList"].Single();
            // IsCompleteSetup is true because the seeded system save has all its price values
            // filled in.
            Assert.Equal(("足金", true), ((string)category["BuyCategoryName"], (bool)category["IsCompleteSetup"]));
            // An empty body is refused before any lookup.
            Assert.Equal("请求数据不能为空！", (string)Call(login, "GetProductCategorys", new { })["Msg"]);

            var subset = Call(login, "GetCategorySubset", new { AddPriceSaveId = PriceSystem.SystemSaveId, PriceAddId = PriceSystem.PriceAddId })["Data"].Single();
            // The subset of the system save's add-on carries the gold type name and GoldPriceUnitA
            // 20, the add value behind the 520 seen elsewhere.
            Assert.Equal(("足金999", 20d), ((string)subset["GoldTypeName"], (double)subset["GoldPriceUnitA"]));

            // Reads the mechanism by the literal ClientAddPriceGoldId used in the seeded system
            // data.
            var mechanism = Call(login, "GetPriceMechanism", new { ClientAddPriceGoldId = "sys-gold-1" })["Data"];
            Assert.Equal((PriceSystem.BaseGoldPrice, 20d), ((double)mechanism["BaseGoldPrice"], (double)mechanism["GoldPriceUnitA"]));

            var all = Call(login, "GetAll")["Data"].Single();
            // GetAll returns one row for this store, naming the add-on and the base gold it prices
            // from.
            Assert.Equal(("足金", "BaseAU"), ((string)all["PriceAddName"], (string)all["GoldTypePriceBase"]));
            var global = Call(login, "GetGlobalPriceList")["Data"]["ClientGlobalPriceList"].Single();
            // The global price list holds the one base gold at the seeded base price.
            Assert.Equal(("BaseAU", PriceSystem.BaseGoldPrice), ((string)global["GoldName"], (double)global["Price"]));
        }

        [Fact]
        public void PriceMechanismIsUpdatedOnTheStoresOwnSystem()
        {
            var login = program.LogIn("v2-mechanism");
            // GenerateAddPrice answers the new save's id in Data, and later calls use that id to
            // reach its add-on and gold row.
            string id = (string)Call(login, "GenerateAddPrice", new { SaveName = "工费体系" })["Data"];
            var subset = Call(login, "GetCategorySubset", new { AddPriceSaveId = id, PriceAddId = PriceSystem.PriceAddId })["Data"].Single();
            // The gold row id of the new save, which every cost list entry and the mechanism
            // update must refer to.
            string goldId = (string)subset["ClientAddPriceGoldId"];

            // Builds an UpdatePriceMechanism body for the new save's gold row with
            // GoldPriceCategory 2 and GoldPriceUnitB 560. The labour entries passed in become
            // CostLaborList, and the other three cost lists are sent empty.
            object Input(params object[] labor) => new { ClientAddPriceGoldId = goldId, ClientAddPriceId = (string)subset["ClientAddPriceId"], GoldTypeId = PriceSystem.GoldTypeId, PriceAddMode = 1, FeeCategoryMode = 1, GoldPriceCategory = 2, GoldPriceUnitB = 560, CostLaborList = labor, CostRateList = new object[0], CostAccessoriesList = new object[0], CostGramWeightList = new object[0] };
            // One labour interval from 0 to 100 adding 8.
            var labor8 = new { ClientAddPriceGoldId = goldId, FeeCategoryId = 1, FeeCategoryMode = 1, StartValue = 0, EndValue = 100, AddValue = 8 };
            // Sending the same interval twice is refused as a duplicate, so the check runs over
            // the list before anything is stored.
            Assert.Equal("区间数据重复", (string)Call(login, "UpdatePriceMechanism", Input(labor8, labor8))["Msg"]);
            // The single interval is accepted with Code 0.
            Assert.Equal(0, (int)Call(login, "UpdatePriceMechanism", Input(labor8))["Code"]);

            var mechanism = Call(login, "GetPriceMechanism", new { ClientAddPriceGoldId = goldId })["Data"];
            // The read-back shows that the update stored category 2 and 560 on the store's own
            // save rather than on the system save.
            Assert.Equal((2, 560d), ((int)mechanism["GoldPriceCategory"], (double)mechanism["GoldPriceUnitB"]));
            Assert.Equal(8, (double)mechanism["CostLaborList"].Single()["AddValue"]);
        }

        [Fact]
        public void CollectionsAreEditedListedAndRemoved()
        {
            var login = Store("v2-collect");
            // A body without ProductId is refused with the validation message.
            Assert.Equal("产品ID不能为空！", (string)Call(login, "EidtCustomerCollection", new { })["Msg"]);
            Assert.Equal(0, (int)Call(login, "EidtCustomerCollection", new { ProductId = "P1-v2-collect" })["Code"]);
            // The second collection is not asserted directly; the listing below checks it.
            Call(login, "EidtCustomerCollection", new { ProductId = "P2-v2-collect" });

            var listed = Call(login, "GetCollectProductList", new { Pagination = new { Page = 1, Rows = 10 } })["Data"];
            // Both collected products are listed, sorted before comparing.
            Assert.Equal(new[] { "P1-v2-collect", "P2-v2-collect" }, listed.Select(t => (string)t["ProductId"]).OrderBy(t => t));

            Assert.Equal("产品ID集合不能为空！", (string)Call(login, "RemoveCustomerCollection", new { })["Msg"]);
            // Removes only P1 by id list; DeleteMark 1 is sent with the ids.
            Assert.Equal(0, (int)Call(login, "RemoveCustomerCollection", new { ProductIds = new[] { "P1-v2-collect" }, DeleteMark = 1 })["Code"]);
            // After the removal only P2 remains in the list.
            Assert.Equal("P2-v2-collect", (string)Call(login, "GetCollectProductList", new { Pagination = new { Page = 1, Rows = 10 } })["Data"].Single()["ProductId"]);
        }

        [Fact]
        public void RequestsTheCodeChecksGetItsAnswers()
        {
            var login = program.LogIn("v2-checks");
            // Every operation in this block is called with the empty body that Call substitutes,
            // and each is expected to answer its own validation message.
            Assert.Equal("价格体系不能为空！", (string)Call(login, "EditCustomerAddPrice")["Msg"]);
            Assert.Equal("价格体系不能为空！", (string)Call(login, "EditCustomerGlobalPrice")["Msg"]);
            Assert.Equal("价格体系不能为空！", (string)Call(login, "EditReclaimAddPrice")["Msg"]);
            Assert.Equal("加价机制不能为空", (string)Call(login, "GetAddPriceBatchList")["Msg"]);
            Assert.Equal("参数不能为空！", (string)Call(login, "ResetCustomerAddPrice")["Msg"]);
            Assert.Equal("条码不能为空！", (string)Call(login, "SearchProductByCode")["Msg"]);
            Assert.Equal("请求参数不能为空!", (string)Call(login, "GetVisitHistory")["Msg"]);
            Assert.Equal("请求对象不能为空！", (string)Call(login, "GetGeneralCategoryModel")["Msg"]);
            Assert.Equal("请求对象不能为空！", (string)Call(login, "GetIndexGeneralCategoryList")["Msg"]);
            // An unknown id for the inlay product gets the same message as for a plain product.
            Assert.Equal("商品已下架。", (string)Call(login, "InlayProduct", new { ProductId = "no-such" })["Msg"]);
        }

        [Fact]
        public void OperationsRefuseARequestWithoutAValidToken()
        {
            // Posts directly with an unknown token, bypassing Call and any login.
            var res = program.Post(Service, "GetAddPriceSave", new { }, token: "no-such-token");
            // Any non-zero Code counts as a refusal.
            Assert.NotEqual(0, (int)res["Code"]);
            // Data may be absent or a JSON null token; both are mapped to null here, and any other
            // value fails the assertion.
            Assert.Null(res["Data"]?.Type == JTokenType.Null ? null : res["Data"]);
        }

        [Fact]
        public void AddPriceSettingsAreReadFromTheirRows()
        {
            var login = program.LogIn("v2-addprice");
            // The store id is written into the raw INSERT below, tying the add-price row to this
            // login.
            string store = (string)login["CustomerId"];
            // The three reads come before the raw inserts, which carry no CREATE TABLE of their
            // own, so the inserts rely on these tables being present by then.
            Call(login, "GetResCommonPriceAddList");
            Call(login, "GetResCommonPriceSonAddList");
            Call(login, "GetResAddPriceList");
            // PA-OFF is stored with EnabledMark 0; the Single on the list read below proves it is
            // filtered out.
            program.Sql("INSERT OR IGNORE INTO TJ_WisdomStore_CommonPriceAdd (PriceAddId, PriceAddName, SortCode, EnabledMark, CategoryId) VALUES ('PA-1', '足金加价', 1, 1, 1), ('PA-OFF', '停用', 2, 0, 1)");
            program.Sql("INSERT OR IGNORE INTO TJ_WisdomStore_CommonPriceSonAdd (PriceSonAddId, PriceAddId, PriceSonAddName, SortCode) VALUES ('PS-1', 'PA-1', '足金子项', 1)");
            // The store's own add price for PA-1 has GoldPriceUnitA 15 and AddWorkFeeValue 12. It
            // is a plain INSERT keyed by CAP- plus the store id, unique per login.
            program.Sql($"INSERT INTO TJ_WisdomStore_ClientAddPrice (ClientAddPriceId, CustomerId, PriceAddId, AddPriceCategory, GoldPriceCategory, GoldPriceUnitA, AddWorkFeeValue) VALUES ('CAP-{store}', '{store}', 'PA-1', 1, 1, 15, 12)");

            Assert.Equal("足金加价", (string)Call(login, "GetResCommonPriceAddList")["Data"].Single()["PriceAddName"]);
            Assert.Equal("足金子项", (string)Call(login, "GetResCommonPriceSonAddList", new { PriceAddId = "PA-1" })["Data"].Single()["PriceSonAddName"]);
            var own = Call(login, "GetResAddPriceList")["Data"].Single();
            // The store's list returns its single row with both values as they were inserted.
            Assert.Equal(("PA-1", 15d, 12d), ((string)own["PriceAddId"], (double)own["GoldPriceUnitA"], (double)own["AddWorkFeeValue"]));
            var batch = Call(login, "GetAddPriceBatchList", new { PriceAddId = "PA-1" })["Data"];
            // The batch read for PA-1 finds the store's own add price by its add-on.
            Assert.Equal(("CAP-" + store, 15d), ((string)batch["ClientAddPriceId"], (double)batch["GoldPriceUnitA"]));
            // No batch rows were inserted for this add price, so the list is empty.
            Assert.Empty(Call(login, "GetResAddPriceBatchList", new { ClientAddPriceId = "CAP-" + store })["Data"]);
            // Giving only PriceAddId passes the first check but fails on the absent interval
            // values.
            Assert.Equal("区间加价值不能为空！", (string)Call(login, "ResetCustomerAddPrice", new { PriceAddId = "PA-1" })["Msg"]);
        }

        [Fact]
        public void FixedListsAndStoreOnlyLookupsAnswerAsTheCodeSays()
        {
            var login = Store("v2-fixed");
            // Both fixed lists include the entry 足金999 whatever the store's data.
            Assert.Contains(Call(login, "GetClassificationList")["Data"], t => (string)t["CategoryName"] == "足金999");
            Assert.Contains(Call(login, "GetIndexSpecialList")["Data"], t => (string)t["CategoryName"] == "足金999");
            // An unknown code is answered with the no-data message.
            Assert.Equal("暂无数据！", (string)Call(login, "SearchProductByCode", new { SearchCode = "no-such-code" })["Msg"]);
            // A store login that is not an adviser is refused even with a complete request.
            Assert.Equal("用户非顾问，无法修改会员信息!", (string)Call(login, "GetVisitHistory", new { CustomerId = (string)login["CustomerId"], UniqueId = "U-1", Pagination = new { Page = 1, Rows = 10 } })["Msg"]);
            // An unknown product id gives an empty inlay list rather than an error.
            Assert.Empty(Call(login, "InlayProductList", new { ProductSearch = new { ProductId = new[] { "no-such" } }, Pagination = new { Page = 1, Rows = 10 } })["Data"]);
        }

        [Fact]
        public void PriceSystemIsGeneratedRenamedEnabledRestoredAndDeleted()
        {
            var login = program.LogIn("v2-price");

            // The new save starts out unused; the save in use stays the system one until
            // EnableMode is called.
            string id = (string)Call(login, "GenerateAddPrice", new { SaveName = "我的体系" })["Data"];
            var saves = Call(login, "GetAddPriceSave");
            Assert.Equal(PriceSystem.SystemSaveId, (string)saves["Data"]["AddPriceSaveId"]);
            // The custom group holds exactly the one new save, already fully set up.
            Assert.Equal(("我的体系", true), ((string)Custom(saves).Single()["SaveName"], (bool)Custom(saves).Single()["IsCompleteSetup"]));

            Assert.True((bool)Call(login, "UpdateSaveName", new { AddPriceSaveId = id, SaveName = "门店体系" })["Data"]);
            // Enabling switches the store's active save, as the AddPriceSaveId read back below
            // shows.
            Assert.True((bool)Call(login, "EnableMode", new { AddPriceSaveId = id })["Data"]);
            saves = Call(login, "GetAddPriceSave");
            Assert.Equal(id, (string)saves["Data"]["AddPriceSaveId"]);
            Assert.Equal("门店体系", (string)Custom(saves).Single()["SaveName"]);

            // Changes the new save's gold rows directly, reaching them through the main table's
            // AddPriceSaveId, so that RestoreDefault has something to undo.
            program.Sql($"update TalberenZJ_ClientV2AddPriceGolds set GoldPriceUnitA = 99 where ClientAddPriceId in (select ClientAddPriceId from TalberenZJ_ClientV2AddPriceMain where AddPriceSaveId = '{id}')");
            // GetAll reflects the active save, so it shows the altered 99.
            Assert.Equal(99, (double)Call(login, "GetAll")["Data"].Single()["GoldPriceUnitA"]);
            Assert.Equal(id, (string)Call(login, "RestoreDefault", new { AddPriceSaveId = id })["Data"]);
            // After the restore the value is back to the default 20 of the system pricing.
            Assert.Equal(20, (double)Call(login, "GetAll")["Data"].Single()["GoldPriceUnitA"]);

            // The active save cannot be deleted.
            Assert.Equal("当前模式正在使用，禁止删除！", (string)Call(login, "DeleteAddPriceSave", new { AddPriceSaveId = id })["Msg"]);
            // Switching back to the system save first is what allows the delete that follows.
            Call(login, "EnableMode", new { AddPriceSaveId = PriceSystem.SystemSaveId });
            Assert.True((bool)Call(login, "DeleteAddPriceSave", new { AddPriceSaveId = id })["Data"]);
            // With the only custom save deleted, the custom group is still present but its list is
            // empty.
            Assert.Empty(Custom(Call(login, "GetAddPriceSave")));
        }

        [Fact]
        public void PriceSystemChecksNamesCountAndSystemSaves()
        {
            var login = program.LogIn("v2-price-rules");
            // Name checks run in turn: an empty name, a name equal to the system save's, and a
            // name of 51 characters are each refused.
            Assert.Equal("名称不能为空！", (string)Call(login, "GenerateAddPrice", new { SaveName = "" })["Msg"]);
            Assert.Equal("名称重复！", (string)Call(login, "GenerateAddPrice", new { SaveName = "系统推荐" })["Msg"]);
            Assert.Equal("名称过长！", (string)Call(login, "GenerateAddPrice", new { SaveName = new string('金', 51) })["Msg"]);
            foreach (var name in new[] { "一", "二", "三" })
            {
                // Three custom saves are accepted with Code 0.
                Assert.Equal(0, (int)Call(login, "GenerateAddPrice", new { SaveName = name })["Code"]);
            }
            // The fourth is refused with the limit message, so at most three custom saves exist
            // per store.
            Assert.Equal("自定义价格体系最多为三个！", (string)Call(login, "GenerateAddPrice", new { SaveName = "四" })["Msg"]);

            // The system save can't be renamed, deleted or restored; each attempt gets its own
            // message.
            Assert.Equal("系统模式，禁止修改！", (string)Call(login, "UpdateSaveName", new { AddPriceSaveId = PriceSystem.SystemSaveId, SaveName = "改名" })["Msg"]);
            Assert.Equal("系统模式，禁止删除！", (string)Call(login, "DeleteAddPriceSave", new { AddPriceSaveId = PriceSystem.SystemSaveId })["Msg"]);
            Assert.Equal("系统模式，禁止恢复默认！", (string)Call(login, "RestoreDefault", new { AddPriceSaveId = PriceSystem.SystemSaveId })["Msg"]);

            // Takes the first of the three custom saves created above.
            string id = (string)Custom(Call(login, "GetAddPriceSave")).First()["AddPriceSaveId"];
            // Blanking GoldPriceUnitA on that save's gold rows makes its setup incomplete.
            program.Sql($"update TalberenZJ_ClientV2AddPriceGolds set GoldPriceUnitA = null where ClientAddPriceId in (select ClientAddPriceId from TalberenZJ_ClientV2AddPriceMain where AddPriceSaveId = '{id}')");
            // An incomplete save is refused when enabled.
            Assert.Equal("价格体系未设置完整，禁止启用！", (string)Call(login, "EnableMode", new { AddPriceSaveId = id })["Msg"]);
        }

        [Fact]
        public void GoldPricesAreSetAndReadInRealTime()
        {
            var login = program.LogIn("v2-gold");
            // The global gold list holds the base gold at the seeded base price.
            var global = Call(login, "GetGlobalGoldPrice")["Data"].Single(t => (string)t["GoldName"] == "BaseAU");
            Assert.Equal(PriceSystem.BaseGoldPrice, (double)global["Price"]);
            // The real-time price is 500 + 20 = 520 while the system save is active.
            Assert.Equal(520, (double)Call(login, "GetRealTimeGoldPrice")["Data"][0]["Datas"].Single()["GoldPrice"]);

            string id = (string)Call(login, "GenerateAddPrice", new { SaveName = "金价体系" })["Data"];
            Call(login, "EnableMode", new { AddPriceSaveId = id });
            // Sets the add value of the base gold to 30 on the new, active save.
            Assert.True((bool)Call(login, "UpdateGlobalGoldPrice", new { AddPriceSaveId = id, ClientGlobalPrices = new[] { new { GoldName = "BaseAU", GoldPriceCategory = 1, GoldPriceUnitA = 30 } } })["Data"]);

            // Traced: 500 + 30 = 530, read both from the store's real-time price and from the
            // all-prices variant.
            Assert.Equal(530, (double)Call(login, "GetRealTimeGoldPrice")["Data"][0]["Datas"].Single()["GoldPrice"]);
            Assert.Equal(530, (double)Call(login, "GetAllRealTimeGoldPrice")["Data"][0]["Datas"].Single()["GoldPrice"]);
        }

        #region 首页品类、加价与推荐（v2ops）

        /// <summary>
        /// A store with two 足金 products (MainStoneMark 2) in its own category, 2 + 1 pieces in stock.
        /// </summary>
        /// <summary>
        /// Adds the product table's columns that a test sets (the program adds them on its first read).
        /// </summary>
        private void ProductColumns(params string[] columns)
        {
            // Each column is added with ALTER TABLE; a failure whose message contains "duplicate
            // column" means it already exists and is ignored, so repeated calls across tests are
            // harmless, while any other error still propagates.
            foreach (var column in columns)
            {
                try
                {
                    program.Sql($"ALTER TABLE TJ_WisdomStore_Product ADD COLUMN {column}");
                }
                catch (System.Exception e) when (e.Message.Contains("duplicate column"))
                {
                }
            }
        }

        /// <summary>
        /// Logs in and seeds two products in a category named "cat-" plus the login name, marks the
        /// store's products MainStoneMark 2, and stocks 2 and 1 pieces. Later checks expect a total
        /// of 3 pieces.
        /// </summary>
        private JObject StockedStore(string name)
        {
            var login = program.LogIn(name);
            string store = (string)login["CustomerId"];
            // The goods number is left null here, and the sixth argument places the product in the
            // store's own category.
            program.SeedProduct(name + "-P1", store, "足金戒指", 1, null, "cat-" + name);
            program.SeedProduct(name + "-P2", store, "足金吊坠", 2, null, "cat-" + name);
            // The columns must exist before the UPDATE below can set MainStoneMark.
            ProductColumns("MainStoneMark INTEGER", "OtherFeePrice NUMERIC");
            program.Sql($"UPDATE TJ_WisdomStore_Product SET MainStoneMark = 2 WHERE CustomerId = '{store}'");
            program.Row("TJ_WisdomStore_Stock", new { StockId = name + "-S1", ProductId = name + "-P1", StockNums = 2, EnabledMark = 1 });
            program.Row("TJ_WisdomStore_Stock", new { StockId = name + "-S2", ProductId = name + "-P2", StockNums = 1, EnabledMark = 1 });
            return login;
        }

        [Fact]
        public void GetCategoryListsTheErpStyleGroup()
        {
            ErpData();
            var login = program.LogIn("v2-category");
            // The ERP categories are listed in SortCode order, cat-1 before cat-2.
            Assert.Equal(new[] { "cat-1", "cat-2" }, Call(login, "GetCategory")["Data"].Select(t => (string)t["CategoryId"]));
        }

        [Fact]
        public void GetCustomerPriceAddListPricesTheStoresAddOnsOfACategory()
        {
            var login = program.LogIn("v2-addlist");
            string store = (string)login["CustomerId"];
            // Two add prices for the same add-on, one in category 3 with 15 and one in category 4
            // with 10.
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "CAP-addlist-3", CustomerId = store, PriceAddId = PriceSystem.PriceAddId, CategoryId = 3, AddPriceCategory = 1, GoldPriceCategory = 1, GoldPriceUnitA = 15, SortCode = 1 });
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "CAP-addlist-4", CustomerId = store, PriceAddId = PriceSystem.PriceAddId, CategoryId = 4, AddPriceCategory = 1, GoldPriceCategory = 1, GoldPriceUnitA = 10, SortCode = 1 });

            // 销售：基础金价 500 加 15；回收：500 减 10
            var sale = Call(login, "GetCustomerPriceAddList", new { CategoryId = 3 })["Data"]["ClientAddPriceList"].Single(t => (string)t["ClientAddPriceId"] != null);
            // Traced: 500 + 15 = 515, and the display text is built from the same price.
            Assert.Equal(("CAP-addlist-3", 515d, "￥515/g"), ((string)sale["ClientAddPriceId"], (double)sale["UnitASalePrice"], (string)sale["DefaultValue"]));
            var reclaim = Call(login, "GetCustomerPriceAddList", new { CategoryId = 4 })["Data"]["ClientAddPriceList"].Single(t => (string)t["ClientAddPriceId"] != null);
            // For category 4 the value is subtracted: 500 - 10 = 490.
            Assert.Equal(("CAP-addlist-4", 490d), ((string)reclaim["ClientAddPriceId"], (double)reclaim["UnitASalePrice"]));
        }

        [Fact]
        public void GetCustomerPriceRateSplitsTheBatchesByAddPriceCategory()
        {
            var login = program.LogIn("v2-rate");
            string store = (string)login["CustomerId"];
            // AddPriceModel 2 with GoldPriceUnitA 15 on category 3.
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "CAP-rate", CustomerId = store, PriceAddId = PriceSystem.PriceAddId, CategoryId = 3, AddPriceModel = 2, GoldPriceUnitA = 15, SortCode = 1 });
            // Three batch rows with mixed AddPriceCategory and SortCode, used to check both the
            // split and the ordering.
            program.Row("TJ_WisdomStore_ClientAddPriceBatch", new { ClientAddPriceBatchId = "B-rate-1", ClientAddPriceId = "CAP-rate", AddPriceCategory = 1, AddPriceValue = 10, SortCode = 2 });
            program.Row("TJ_WisdomStore_ClientAddPriceBatch", new { ClientAddPriceBatchId = "B-rate-2", ClientAddPriceId = "CAP-rate", AddPriceCategory = 2, AddPriceValue = 20, SortCode = 1 });
            program.Row("TJ_WisdomStore_ClientAddPriceBatch", new { ClientAddPriceBatchId = "B-rate-3", ClientAddPriceId = "CAP-rate", AddPriceCategory = 1, AddPriceValue = 30, SortCode = 1 });

            var rate = Call(login, "GetCustomerPriceRate")["Data"]["ClientAddPriceList"].Single(t => (string)t["ClientAddPriceId"] == "CAP-rate");
            // The base price is 500 and the sale price 500 + 15 = 515.
            Assert.Equal((500d, 515d), ((double)rate["BaseGoldPrice"], (double)rate["UnitASalePrice"]));
            // Category 1 batches sorted by SortCode: B-rate-3 (SortCode 1, value 30) comes before
            // B-rate-1 (SortCode 2, value 10).
            Assert.Equal(new[] { 30d, 10d }, rate["AddPriceBatchList"].Select(t => (double)t["AddPriceValue"]));
            // The only category 2 batch goes into the second list.
            Assert.Equal(20d, (double)rate["AddPriceBatchList2"].Single()["AddPriceValue"]);
        }

        [Fact]
        public void GetExpandPageListListsTheExpansionsOfTheGivenProducts()
        {
            var login = program.LogIn("v2-expand");
            // Three expansions, one per product, of which only two are asked for below.
            foreach (var (id, product) in new[] { ("PE-v2-1", "v2-expand-P1"), ("PE-v2-2", "v2-expand-P2"), ("PE-v2-3", "v2-expand-P3") })
            {
                program.Row("TJ_WisdomStore_ProductExpandMain", new { ProductExpandMainId = id, ProductId = product });
            }
            var list = Call(login, "GetExpandPageList", new { ProductId = new[] { "v2-expand-P1", "v2-expand-P3" }, Pagination = new { Page = 1, Rows = 10 } })["Data"];
            // Only the expansions of P1 and P3 are listed, sorted before comparing.
            Assert.Equal(new[] { "PE-v2-1", "PE-v2-3" }, list.Select(t => (string)t["ProductExpandMainId"]).OrderBy(t => t));
        }

        [Fact]
        public void GetGeneralCategoryListCountsTheStoresStockByStyleAndMaterial()
        {
            var login = StockedStore("v2-general");
            // The store category the products were seeded under, so its stock count can be read
            // back.
            program.Row("TJ_WisdomStore_Category", new { CategoryId = "cat-v2-general", CategoryName = "戒指", ParentId = "0", SortCode = 1, EnabledMark = 1 });
            var blocks = Call(login, "GetGeneralCategoryList")["Data"];
            var style = blocks.Single(t => (string)t["CategoryName"] == "款式分类")["CategoryData"].Single(t => (string)t["CategoryId"] == "cat-v2-general");
            // The style block counts the pieces in stock, 2 + 1 = 3, under the store's category.
            Assert.Equal(3, (int)style["CategoryValue"]);
            var material = blocks.Single(t => (string)t["CategoryName"] == "材质分类")["CategoryData"].Single();
            // The material block has one entry, 足金, with the same 3 pieces.
            Assert.Equal(("足金", 3), ((string)material["CategoryName"], (int)material["CategoryValue"]));
        }

        [Fact]
        public void IndexCategoriesCountTheStoresStock()
        {
            var login = program.LogIn("v2-index");
            string store = (string)login["CustomerId"];
            // Three top-level categories with SortCode 1, 40 and 70; only the first two get stock
            // rows.
            program.Row("TJ_WisdomStore_Category", new { CategoryId = "v2-index-ring", CategoryName = "对戒", ParentId = "0", SortCode = 1, EnabledMark = 1 });
            program.Row("TJ_WisdomStore_Category", new { CategoryId = "v2-index-chain", CategoryName = "手链", ParentId = "0", SortCode = 40, EnabledMark = 1 });
            program.Row("TJ_WisdomStore_Category", new { CategoryId = "v2-index-empty", CategoryName = "摆件", ParentId = "0", SortCode = 70, EnabledMark = 1 });
            // Product stock rows of 2 and 1 pieces for ring and chain; the empty category gets
            // none.
            program.Row("TJ_WisdomStore_ProductStock", new { ProductStockId = "v2-index-1", CustomerId = store, ProductId = "v2-index-P1", CategoryId = "v2-index-ring", Nums = 2 });
            program.Row("TJ_WisdomStore_ProductStock", new { ProductStockId = "v2-index-2", CustomerId = store, ProductId = "v2-index-P2", CategoryId = "v2-index-chain", Nums = 1 });

            // 只列有货的品类
            var data = Call(login, "GetIndexCategoryDataList")["Data"];
            // The data list shows only categories with stock, in SortCode order, each with its
            // count; filtering by the id prefix keeps rows of other tests out.
            Assert.Equal(new[] { ("v2-index-ring", 2), ("v2-index-chain", 1) }, data.Where(t => ((string)t["CategoryId"]).StartsWith("v2-index")).Select(t => ((string)t["CategoryId"], (int)t["CategoryValue"])));

            // 左上：排序 1、10、20；右上：40、50、60；其余在下方
            var styles = Call(login, "GetIndexCategoryList")["Data"];
            // Returns the StyleName of the first style block whose CategoryList holds the given
            // category id.
            string Place(string id) => (string)styles.First(s => s["CategoryList"].Any(c => (string)c["ResWinCategoryData"]["CategoryId"] == id))["StyleName"];
            // Following the rule in the comment above, SortCode 1 lands UpperLeft, 40 UpperRight
            // and 70 Other, and the empty category is still placed.
            Assert.Equal(("UpperLeft", "UpperRight", "Other"), (Place("v2-index-ring"), Place("v2-index-chain"), Place("v2-index-empty")));
        }

        [Fact]
        public void GetMaxWorkFeeAnswersTheHighestOtherFeeOfTheAddOn()
        {
            var login = StockedStore("v2-maxfee");
            // Other fees of 35 and 80 on the two stocked products of the add-on.
            program.Sql("UPDATE TJ_WisdomStore_Product SET OtherFeePrice = 35 WHERE ProductId = 'v2-maxfee-P1'");
            program.Sql("UPDATE TJ_WisdomStore_Product SET OtherFeePrice = 80 WHERE ProductId = 'v2-maxfee-P2'");
            program.SeedProduct("v2-maxfee-other", (string)login["CustomerId"], "其他加价", 3);
            // The 999 fee sits on a product moved to add-on 'other', so it would win if the
            // maximum were not limited to the asked add-on.
            program.Sql("UPDATE TJ_WisdomStore_Product SET OtherFeePrice = 999, PriceAddId = 'other' WHERE ProductId = 'v2-maxfee-other'");
            // The maximum over the add-on's products is 80.
            Assert.Equal(80, (double)Call(login, "GetMaxWorkFee", new { PriceAddId = PriceSystem.PriceAddId })["Data"]);
        }

        [Fact]
        public void GetProductCategorysToCListsThePriceCategoriesInStock()
        {
            var login = StockedStore("v2-toc");
            // Picks the category whose buying list includes the system add-on.
            var category = Call(login, "GetProductCategorysToC")["Data"].Single(t => t["BuyCategoryList"].Any(b => (string)b["PriceAddId"] == PriceSystem.PriceAddId));
            Assert.Equal(("钻石首饰", "足金"), ((string)category["CategoryName"], (string)category["BuyCategoryList"].Single()["BuyCategoryName"]));
            // Inventory counts the stocked pieces, 2 + 1 = 3.
            Assert.Equal(3, (int)category["Inventory"]);
        }

        [Fact]
        public void GoldGenusBlocksNeedSixGoldProducts()
        {
            var login = program.LogIn("v2-genus");
            string store = (string)login["CustomerId"];
            // Gold type id given to all six products below.
            const string Gold999 = "fcad7007-7e00-49e4-1bad-318b4d27c0c4";
            for (int i = 1; i <= 6; i++)
            {
                // Six products for the store, the last argument running 1 to 6.
                program.SeedProduct("v2-genus-P" + i, store, "足金手链" + i, i);
            }
            // 镶嵌（MainStoneMark 1）的足金999，第六件未上架
            ProductColumns("MainStoneMark INTEGER");
            // Sets the gold type and MainStoneMark 1 on all six; the comparison evaluates to 1 or
            // 0 in SQLite, leaving only P6 disabled.
            program.Sql($"UPDATE TJ_WisdomStore_Product SET GoldTypeId = '{Gold999}', MainStoneMark = 1, EnabledMark = (ProductId <> 'v2-genus-P6') WHERE CustomerId = '{store}'");
            // Returns the genus block named 黄金上新, or null when Data is not an array or holds no
            // such block.
            JToken Gold(string operation, object data) => (Call(login, operation, data)["Data"] as JArray)?.SingleOrDefault(t => (string)t["GenusName"] == "黄金上新");

            // 五件不成块，第六件上架后成块
            Assert.Null(Gold("GetIndexGenusList", null));
            // Enabling the sixth product completes the six the block needs.
            program.Sql("UPDATE TJ_WisdomStore_Product SET EnabledMark = 1 WHERE ProductId = 'v2-genus-P6'");
            Assert.Equal(6, Gold("GetIndexGenusList", null)["ProductList"].Count());
            // The general variant answers the same six for DataType 41.
            Assert.Equal(6, Gold("GetGeneralIndexGenusList", new { DataType = 41 })["ProductList"].Count());
        }

        [Fact]
        public void ProductTopsListTheRecommendationsAndTheirProducts()
        {
            var login = Store("v2-top");
            // The column is added before the UPDATE that tags P1 with two recommendation ids.
            ProductColumns("ProductTopIds TEXT");
            program.Sql("UPDATE TJ_WisdomStore_Product SET ProductTopIds = 'v2-HOT,v2-NEW' WHERE ProductId = 'P1-v2-top'");
            program.Row("TJ_WisdomStore_ProductTops", new { ProductTopsId = "PT-v2-hot", ProductTopId = "v2-HOT", SortCode = 1 });
            // A recommendation with no tagged product, which the model list is expected to leave
            // out.
            program.Row("TJ_WisdomStore_ProductTops", new { ProductTopsId = "PT-v2-empty", ProductTopId = "v2-EMPTY", SortCode = 2 });

            var tops = Call(login, "GetProductTopsModelList", new { Pagination = new { Page = 1, Rows = 10 } })["Data"].Select(t => (string)t["ProductTopId"]).ToList();
            Assert.Contains("v2-HOT", tops);
            // Only recommendations that have products appear.
            Assert.DoesNotContain("v2-EMPTY", tops);
            var products = Call(login, "GetProductTopsList", new { ProductTopId = "v2-HOT", Pagination = new { Page = 1, Rows = 10 } })["Data"];
            // The hot list holds only P1, the product tagged with v2-HOT.
            Assert.Equal("GN1-v2-top", (string)products.Single()["GoodsNo"]);
            // Without ProductTopId the answer's Data is a JSON null token.
            Assert.Null(Call(login, "GetProductTopsList", new { Pagination = new { Page = 1, Rows = 10 } })["Data"].Type == JTokenType.Null ? null : "data");
        }

        [Fact]
        public void SearchProductByPicListsThePictureServicesProductsBestFirst()
        {
            var login = Store("v2-pic");
            // Two images share one URL with scores 0.8 and 0.95; the third, under another URL,
            // must not count.
            program.Row("PicSearch_Image", new { ImageId = "v2-pic-1", ImageUrl = "http://127.0.0.1/pic/v2-bangle.jpg", ProductId = "P2-v2-pic", Score = 0.8 });
            program.Row("PicSearch_Image", new { ImageId = "v2-pic-2", ImageUrl = "http://127.0.0.1/pic/v2-bangle.jpg", ProductId = "P1-v2-pic", Score = 0.95 });
            program.Row("PicSearch_Image", new { ImageId = "v2-pic-3", ImageUrl = "http://127.0.0.1/pic/v2-other.jpg", ProductId = "P2-v2-pic", Score = 0.99 });

            var found = Call(login, "SearchProductByPic", new { ImageUrl = "http://127.0.0.1/pic/v2-bangle.jpg", Region = "10,90,20,80" })["Data"];
            // The region sent is echoed back as PicInfo.
            Assert.Equal("10,90,20,80", (string)found["PicInfo"]);
            // Products are ordered by score, highest first, and Score is compared in its string
            // form.
            Assert.Equal(new[] { ("P1-v2-pic", "0.95"), ("P2-v2-pic", "0.8") }, found["productList"].Select(t => ((string)t["ProductId"], (string)t["Score"])));
            // An image URL with no rows answers the no-data message.
            Assert.Equal("查无数据", (string)Call(login, "SearchProductByPic", new { ImageUrl = "http://127.0.0.1/pic/v2-unknown.jpg" })["Msg"]);
        }

        [Fact]
        public void SearchProductByPicAnswersTheAskedPage()
        {
            var login = Store("v2-picpage");
            program.Row("PicSearch_Image", new { ImageId = "v2-picpage-1", ImageUrl = "http://127.0.0.1/pic/v2-ring.jpg", ProductId = "P2-v2-picpage", Score = 0.8 });
            program.Row("PicSearch_Image", new { ImageId = "v2-picpage-2", ImageUrl = "http://127.0.0.1/pic/v2-ring.jpg", ProductId = "P1-v2-picpage", Score = 0.95 });

            // One row per page sorted by Score descending, so page 2 holds the second best, P2 at
            // 0.8.
            var page2 = Call(login, "SearchProductByPic", new { ImageUrl = "http://127.0.0.1/pic/v2-ring.jpg", Pagination = new { Page = 2, Rows = 1, Sidx = "Score", Sord = "desc" } })["Data"];
            Assert.Equal(new[] { "P2-v2-picpage" }, page2["productList"].Select(t => (string)t["ProductId"]));
        }

        #endregion

        [Fact]
        public void InlayProductListAddsTheTieredLabourFeeOfTheStoresPriceSystem()
        {
            var login = Store("v2-tier");
            // Marks P1 as inlay through MainStoneMark 1 so it appears in the inlay list.
            ProductColumns("MainStoneMark INTEGER");
            program.Sql("UPDATE TJ_WisdomStore_Product SET MainStoneMark = 1 WHERE ProductId = 'P1-v2-tier'");
            string id = (string)Call(login, "GenerateAddPrice", new { SaveName = "阶梯工费" })["Data"];
            var subset = Call(login, "GetCategorySubset", new { AddPriceSaveId = id, PriceAddId = PriceSystem.PriceAddId })["Data"].Single();
            string goldId = (string)subset["ClientAddPriceGoldId"];
            // Labour interval 0 to 100 adding 8 under fee mode 3, the mode the mechanism below
            // also uses.
            var labor = new { ClientAddPriceGoldId = goldId, FeeCategoryId = 1, FeeCategoryMode = 3, StartValue = 0, EndValue = 100, AddValue = 8 };
            // The mechanism keeps GoldPriceUnitA 20, so the tier adds to the usual 520.
            Assert.Equal(0, (int)Call(login, "UpdatePriceMechanism", new { ClientAddPriceGoldId = goldId, ClientAddPriceId = (string)subset["ClientAddPriceId"], GoldTypeId = PriceSystem.GoldTypeId, PriceAddMode = 1, FeeCategoryMode = 3, GoldPriceCategory = 1, GoldPriceUnitA = 20, CostLaborList = new[] { labor }, CostRateList = new object[0], CostAccessoriesList = new object[0], CostGramWeightList = new object[0] })["Code"]);
            // Only after enabling the save does the inlay list price with it.
            Call(login, "EnableMode", new { AddPriceSaveId = id });

            // 10 g × (金价 500 + 20 + 阶梯工费 8)
            var product = Call(login, "InlayProductList", new { ProductSearch = new { ProductId = new[] { "P1-v2-tier" } }, Pagination = new { Page = 1, Rows = 10 } })["Data"].Single();
            // Traced: 10 × (500 + 20 + 8) = 5280.
            Assert.Equal(5280d, (double)product["SellPrice"]);
        }

        [Fact]
        public void ProductAnswersForAStoreWithoutAnIntegerId()
        {
            var login = Store("v2-noint");
            // Clearing CustomerIntId checks that Product still answers for a store without it.
            program.Sql($"UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = NULL WHERE CustomerId = '{(string)login["CustomerId"]}'");
            Assert.Equal("足金手镯", (string)Call(login, "Product", new { ProductId = "P1-v2-noint" })["Data"]["Title"]);
        }

        [Fact]
        public void InlayProductAnswersForAStoreWithoutAnIntegerId()
        {
            var login = Store("v2-noint-inlay");
            ProductColumns("MainStoneMark INTEGER");
            program.Sql("UPDATE TJ_WisdomStore_Product SET MainStoneMark = 1 WHERE ProductId = 'P1-v2-noint-inlay'");
            // The same missing CustomerIntId case for the inlay product, which is marked as inlay
            // first.
            program.Sql($"UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = NULL WHERE CustomerId = '{(string)login["CustomerId"]}'");
            Assert.Equal("P1-v2-noint-inlay", (string)Call(login, "InlayProduct", new { ProductId = "P1-v2-noint-inlay" })["Data"]["ProductId"]);
        }

        [Fact]
        public void ProductListAnswersForAStoreWithoutAnIntegerId()
        {
            var login = Store("v2-noint-list");
            // And for the list, which still finds both products by their goods numbers.
            program.Sql($"UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = NULL WHERE CustomerId = '{(string)login["CustomerId"]}'");
            var list = Call(login, "ProductList", new { ProductSearch = new { ProductId = new[] { "P1-v2-noint-list", "P2-v2-noint-list" } }, Pagination = new { Page = 1, Rows = 10 } });
            Assert.Equal(new[] { "GN1-v2-noint-list", "GN2-v2-noint-list" }, list["Data"].Select(t => (string)t["GoodsNo"]).OrderBy(t => t));
        }
    }
}
