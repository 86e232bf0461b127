/*
 * Runs the StoreData service's operations end to end against a running program and its SQLite
 * database. The constructor logs in two stores and then calls Seed, which writes ERP and store
 * rows with fixed ids. Tests post requests through Call, which uses the first store's token, or
 * through Edit, which uses the second store's token. They check the JSON answers with Ok and,
 * where needed, with direct database reads through Scalar. xUnit shares one RunningProgram across
 * the class but builds a new class instance for each test, so Seed runs before every test and rows
 * written by one test can still be there in the next. For that reason several tests use their own
 * visitor ids, or read the expected count from the table.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The StoreData service's operations, through the running program, for a logged-in store, on the ERP's
    /// categories, products, stock, tags and news and on the store's price add-ons, collections and browsing log.
    /// </summary>
    public class StoreDataTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// The shared program from the class fixture, which gives access to HTTP posts, log-ins and
        /// raw SQL on the same database.
        /// </summary>
        private readonly RunningProgram program;
        /// <summary>
        /// The first store's log-in answer. Only its Token is read here.
        /// </summary>
        private readonly JObject login;
        /// <summary>
        /// The token that Call sends with every request. Every read-only test runs as this store.
        /// </summary>
        private readonly string token;
        /// <summary>
        /// The token that Edit sends. The add-on editing tests change rows owned by this second
        /// store, CAP21 among them.
        /// </summary>
        private readonly string editor;

        /// <summary>
        /// Runs before each test. The two log-ins come first and Seed comes after them, so the
        /// seeded UPDATE statements on the customer table run once both stores have logged in.
        /// </summary>
        public StoreDataTests(RunningProgram program)
        {
            this.program = program;
            login = program.LogIn();
            token = (string)login["Token"];
            // 修改加价设置的用例用另一家门店，不影响本门店的商品价格
            editor = (string)program.LogIn("store002")["Token"];
            // Seed is repeated for every test. Its CREATE TABLE IF NOT EXISTS and INSERT OR
            // REPLACE statements therefore have to tolerate rows and tables that already exist.
            Seed(program);
        }

        // 成色：足金 999.9、18K 金（EnumGoldType 的编号）
        private const string G9999 = "b001d938-7f4e-3ffa-46d2-2d8d69afa54f";
        /// <summary>
        /// P2 and relation R2 use this gold type. P1 and P3 use G9999.
        /// </summary>
        private const string G18K = "f2a936bb-a06e-eead-49aa-6b72f08b9e03";
        /// <summary>
        /// The ERP's data: 品类 戒指 (2 products) and 项链 (1, inlaid); 金特色 足金 and 18K; 款式 简约; two tags;
        /// stock for the ring G001; one help article; common price add-ons.
        /// </summary>
        private const string Au = "CDF954E5-D8A8-5DA0-BDD2-747DD45940F4";
        /// <summary>
        /// The price mechanism of the 18K product P2 and of relation R2. Au plays the same part for
        /// P1, P3 and R1.
        /// </summary>
        private const string Au750 = "6D49D46C-9FFC-5E80-9BBF-A0131C0EB385";

        /// <summary>
        /// Writes every table the tests read. Most rows use INSERT OR REPLACE, so a later test sees
        /// them reset to these values. The store add-on rows CAP1, CAP2 and CAP21 use INSERT OR
        /// IGNORE instead, so edits made by an earlier test to those rows are kept, not undone. The
        /// ALTER TABLE step is wrapped because SQLite raises an error when the column is added a
        /// second time.
        /// </summary>
        private static void Seed(RunningProgram program)
        {
            // GroupName separates the rows: C1 and C2 are 品类, S1 is the only 款式 row, and CI1 and
            // CI2 are the 品类项 items that products point to through CategoryItemId.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Category (CategoryId TEXT PRIMARY KEY, ParentId TEXT, CategoryName TEXT, GroupName TEXT, ImageUrl TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO ERP_Category (CategoryId, ParentId, CategoryName, GroupName, ImageUrl, SortCode) VALUES ('C1', NULL, '戒指', '品类', 'c1.png', 1), ('C2', NULL, '项链', '品类', 'c2.png', 2), ('S1', NULL, '简约', '款式', 's1.png', 1), ('CI1', NULL, '素金戒', '品类项', 'ci1.png', 1), ('CI2', NULL, '镶嵌链', '品类项', 'ci2.png', 2)");
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Classification (ClassificationId TEXT PRIMARY KEY, ClassificationName TEXT, ImageUrl TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO ERP_Classification (ClassificationId, ClassificationName, ImageUrl, SortCode) VALUES ('K1', '足金', 'k1.png', 1), ('K2', '18K', 'k2.png', 2)");
            // Only P2 has InlayMark 1, which makes it the single inlaid product. P3's Tags holds a
            // comma-separated pair, so P3 counts under both T1 and T2. OtherFee is 20 for P1, 50
            // for P2 and 0 for P3.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Product (ProductId TEXT PRIMARY KEY, ProductCode TEXT, ProductName TEXT, ProductIntId INTEGER, CategoryItemId TEXT, CategoryId TEXT, ClassificationId TEXT, GoldTypeId TEXT, GoldTypeName TEXT, PriceMechanismId TEXT, Tags TEXT, ImageUrl TEXT, GoldWeight REAL, WorkFee REAL, OtherFee REAL, InlayMark INTEGER, SortCode INTEGER, CreateDate TEXT)");
            program.Sql("INSERT OR REPLACE INTO ERP_Product (ProductId, ProductCode, ProductName, ProductIntId, CategoryItemId, CategoryId, ClassificationId, GoldTypeId, GoldTypeName, PriceMechanismId, Tags, ImageUrl, GoldWeight, WorkFee, OtherFee, InlayMark, SortCode, CreateDate) VALUES " +
                "('P1', 'G001', '足金戒指', 1, 'CI1', 'C1', 'K1', '" + G9999 + "', '足金', '" + Au + "', 'T1', 'p1.png', 3.5, 10, 20, 0, 1, '2026-01-01 10:00:00'), " +
                "('P2', 'G002', '18K项链', 2, 'CI2', 'C2', 'K2', '" + G18K + "', '18K金', '" + Au750 + "', 'T2', 'p2.png', 2.0, 30, 50, 1, 2, '2026-01-02 10:00:00'), " +
                "('P3', 'G003', '足金素圈', 3, 'CI1', 'C1', 'K1', '" + G9999 + "', '足金', '" + Au + "', 'T1,T2', 'p3.png', 5.0, 12, 0, 0, 3, '2026-01-03 10:00:00')");
            // The HOT recommendation lists P1 and P3. Their SortCode values are 1 and 3.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_ProductTop (ProductTopId TEXT PRIMARY KEY, EnCode TEXT, ProductId TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO ERP_ProductTop (ProductTopId, EnCode, ProductId, SortCode) VALUES ('TOP-P1', 'HOT', 'P1', 1), ('TOP-P3', 'HOT', 'P3', 3)");
            // 门店的品类、金特色与库存统计（商城首页、数据中心读取）：与 ERP 的品类和产品一致，每个产品一件
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_Category (CategoryId TEXT PRIMARY KEY, CategoryName TEXT, ParentId TEXT, ImageUrl TEXT, SortCode INTEGER, VersionMark INTEGER, EnabledMark INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_Category (CategoryId, CategoryName, ParentId, ImageUrl, SortCode, VersionMark, EnabledMark) VALUES ('C1', '戒指', '0', 'c1.png', 1, NULL, 1), ('C2', '项链', '0', 'c2.png', 2, NULL, 1), ('C3', '戒指', '0', 'c3.png', 1, 2, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_Classification (ClassificationId TEXT PRIMARY KEY, ClassificationName TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_Classification (ClassificationId, ClassificationName, SortCode) VALUES ('K1', '足金', 1), ('K2', '18K', 2)");
            // Each store gets the same stock so both log-ins see the same counts. Every product
            // has one piece, and MainStoneMark is 2 for P1 and P3 and 1 for P2.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ProductStock (ProductStockId TEXT PRIMARY KEY, CustomerId TEXT, ProductId TEXT, CategoryId TEXT, CategoryItemId TEXT, ClassificationId TEXT, GoldTypeId TEXT, PriceMechanismId TEXT, TagItemId TEXT, MainStoneMark INTEGER, Nums INTEGER)");
            // Row ids are the customer id joined to the product id. Re-running Seed therefore
            // replaces these rows instead of adding copies.
            foreach (var customer in new[] { "C-store001", "C-store002" })
            {
                program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ProductStock (ProductStockId, CustomerId, ProductId, CategoryId, CategoryItemId, ClassificationId, GoldTypeId, PriceMechanismId, TagItemId, MainStoneMark, Nums) VALUES " +
                    $"('{customer}-P1', '{customer}', 'P1', 'C1', 'CI1', 'K1', '{G9999}', '{Au}', 'T1', 2, 1), " +
                    $"('{customer}-P2', '{customer}', 'P2', 'C2', 'CI2', 'K2', '{G18K}', '{Au750}', 'T2', 1, 1), " +
                    $"('{customer}-P3', '{customer}', 'P3', 'C1', 'CI1', 'K1', '{G9999}', '{Au}', 'T1', 2, 1), " +
                    // 新版（VersionMark 2）品类树中的戒指
                    $"('{customer}-P1-V2', '{customer}', 'P1', 'C3', '', '', '', '', '', 2, 1), ('{customer}-P3-V2', '{customer}', 'P3', 'C3', '', '', '', '', '', 2, 1)");
            }
            // P1 has two pieces: B001 at 3.5 g, size 12, cost 2100, and B002 at 3.8 g, size 13,
            // cost 2300. P2 has one piece, B003 at 2.0 g, size 45, cost 3600.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Stock (StockId TEXT PRIMARY KEY, ProductId TEXT, Barcode TEXT, GoldWeight REAL, StockSize TEXT, CostPrice REAL, Nums INTEGER, WorkFee REAL)");
            program.Sql("INSERT OR REPLACE INTO ERP_Stock (StockId, ProductId, Barcode, GoldWeight, StockSize, CostPrice, Nums, WorkFee) VALUES ('ST1', 'P1', 'B001', 3.5, '12', 2100, 1, 10), ('ST2', 'P1', 'B002', 3.8, '13', 2300, 1, 10), ('ST3', 'P2', 'B003', 2.0, '45', 3600, 1, 30)");
            // Both tags sit in the 风格 group. T1 comes first by SortCode.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_Tag (TagId TEXT PRIMARY KEY, TagName TEXT, TagGroup TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO ERP_Tag (TagId, TagName, TagGroup, SortCode) VALUES ('T1', '热卖', '风格', 1), ('T2', '新品', '风格', 2)");
            // Both articles are enabled. N2 has the later CreateDate, so it is the newer one.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_HelpNews (NewsId TEXT PRIMARY KEY, Title TEXT, Category TEXT, Content TEXT, EnabledMark INTEGER, CreateDate TEXT)");
            program.Sql("INSERT OR REPLACE INTO ERP_HelpNews (NewsId, Title, Category, Content, EnabledMark, CreateDate) VALUES ('N1', '如何下单', '帮助', '先选款', 1, '2026-01-05 09:00:00'), ('N2', '售后说明', '帮助', '七天', 1, '2026-01-06 09:00:00')");
            // Two common add-ons. PA-RING sorts before PA-CHAIN, and both use CategoryId 3.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CommonPriceAdd (CommonPriceAddId TEXT PRIMARY KEY, PriceAddId TEXT, PriceAddName TEXT, SortCode INTEGER, CategoryId INTEGER, DefaultCateogry INTEGER, DefaultModel INTEGER, GoldPriceCategory INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CommonPriceAdd (CommonPriceAddId, PriceAddId, PriceAddName, SortCode, CategoryId, DefaultCateogry, DefaultModel, GoldPriceCategory) VALUES ('CPA1', 'PA-RING', '戒指加价', 1, 3, 2, 2, 1), ('CPA2', 'PA-CHAIN', '项链加价', 2, 3, 2, 2, 1)");
            // R1 links the G9999 gold type and the Au mechanism to PA-RING and the gold price
            // named BaseAU. R2 links G18K and Au750 to PA-CHAIN and AU750.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ProductPriceRelation (ProductPriceRelationId TEXT PRIMARY KEY, GoldTypeId TEXT, PriceMechanismId TEXT, PriceAddId TEXT, ClassificationId TEXT, EnabledMark INTEGER, ParameterA TEXT)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ProductPriceRelation (ProductPriceRelationId, GoldTypeId, PriceMechanismId, PriceAddId, ClassificationId, EnabledMark, ParameterA) VALUES ('R1', '" + G9999 + "', '" + Au + "', 'PA-RING', 'K1', 1, 'BaseAU'), ('R2', '" + G18K + "', '" + Au750 + "', 'PA-CHAIN', 'K2', 1, 'AU750')");
            // Gold prices are keyed by the names used in ParameterA above: BaseAU at 600 and AU750
            // at 450.
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_GoldPrice (GoldName TEXT PRIMARY KEY, Title TEXT, Price REAL, UpTime TEXT)");
            program.Sql("INSERT OR REPLACE INTO ERP_GoldPrice (GoldName, Title, Price, UpTime) VALUES ('BaseAU', '足金料价', 600, '2026-01-01 09:00:00'), ('AU750', 'K金料价', 450, '2026-01-01 09:00:00')");
            // 门店的戒指加价：按工费（AddPriceModel 2、AddPriceCategory 2），未配批次时商城价为成本价的 2 倍
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientAddPrice (ClientAddPriceId TEXT PRIMARY KEY, CustomerId TEXT, PriceAddId TEXT, AddPriceCategory INTEGER, WorkFeeCategory INTEGER, AddPriceModel INTEGER, CategoryId INTEGER, PriceAddName TEXT, SortCode INTEGER, CustomMark INTEGER)");
            // CAP1 and CAP2 are the first store's two add-ons. INSERT OR IGNORE leaves them as
            // they are if a test has already changed them.
            program.Sql("INSERT OR IGNORE INTO TJ_WisdomStore_ClientAddPrice (ClientAddPriceId, CustomerId, PriceAddId, AddPriceCategory, WorkFeeCategory, AddPriceModel, CategoryId, PriceAddName, SortCode, CustomMark) VALUES ('CAP1', 'C-store001', 'PA-RING', 2, 2, 2, 3, '戒指加价', 1, 1)");
            program.Sql("INSERT OR IGNORE INTO TJ_WisdomStore_ClientAddPrice (ClientAddPriceId, CustomerId, PriceAddId, AddPriceCategory, WorkFeeCategory, AddPriceModel, CategoryId, PriceAddName, SortCode, CustomMark) VALUES ('CAP2', 'C-store001', 'PA-CHAIN', 2, 2, 2, 3, '项链加价', 2, 1)");
            // 公共商城搜索设置（CustomerId 为空）
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientShopSearch (ShopSearchId TEXT PRIMARY KEY, CustomerShopSearchId TEXT, CustomerId TEXT, PriceAddId TEXT, GoldWeightJson TEXT, GoldWeightShopMark INTEGER, FeePriceMark INTEGER)");
            // One public row per common add-on. The NULL CustomerId marks them as shared.
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ClientShopSearch (ShopSearchId, CustomerShopSearchId, CustomerId, PriceAddId, GoldWeightJson, GoldWeightShopMark, FeePriceMark) VALUES ('CSS-RING', 'CSS-RING', NULL, 'PA-RING', '', 1, 1), ('CSS-CHAIN', 'CSS-CHAIN', NULL, 'PA-CHAIN', '', 1, 1)");
            // The common work-fee bands of PA-RING: 0 to 50 adds 10, and 50 to 1000 adds 20. These
            // are the values ResetCustomerAddPrice is expected to bring back.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CommonPriceSonAdd (CommonPriceSonAddId TEXT PRIMARY KEY, PriceAddId TEXT, SortCode INTEGER, AddPriceCategory INTEGER, StartSearch REAL, EndSearch REAL, AddPriceValue REAL)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CommonPriceSonAdd (CommonPriceSonAddId, PriceAddId, SortCode, AddPriceCategory, StartSearch, EndSearch, AddPriceValue) VALUES ('CPS1', 'PA-RING', 1, 2, 0, 50, 10), ('CPS2', 'PA-RING', 2, 2, 50, 1000, 20)");
            // HOT is the only recommendation block.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ProductTops (ProductTopsId TEXT PRIMARY KEY, ProductTopId TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ProductTops (ProductTopsId, ProductTopId, SortCode) VALUES ('PT1', 'HOT', 1)");
            // Only P1 and P2 have expansion rows, PE1 and PE2.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ProductExpandMain (ProductExpandMainId TEXT PRIMARY KEY, ProductId TEXT)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ProductExpandMain (ProductExpandMainId, ProductId) VALUES ('PE1', 'P1'), ('PE2', 'P2')");
            try
            {
                program.Sql("ALTER TABLE TJ_WisdomStore_ClientCustomerMain ADD COLUMN CustomerIntId INTEGER");
            }
            catch (Exception)
            {
                // 列已存在
            }
            // Gives each seeded store an integer id. The last two tests clear this column for
            // their own stores to cover the NULL case.
            program.Sql("UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = 1001 WHERE CustomerId = 'C-store001'");
            program.Sql("UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = 1002 WHERE CustomerId = 'C-store002'");
            // CAP21 is the second store's ring add-on, and every Edit test writes to it. Because
            // of INSERT OR IGNORE, changes made by one Edit test stay in place for the next.
            program.Sql("INSERT OR IGNORE INTO TJ_WisdomStore_ClientAddPrice (ClientAddPriceId, CustomerId, PriceAddId, AddPriceCategory, WorkFeeCategory, AddPriceModel, CategoryId, PriceAddName, SortCode, CustomMark) VALUES ('CAP21', 'C-store002', 'PA-RING', 2, 2, 2, 3, '戒指加价', 1, 1)");
        }

        /// <summary>
        /// Posts an operation as the first store. A missing payload is sent as an empty JSON object
        /// instead of null.
        /// </summary>
        private JObject Call(string operation, object data = null)
        {
            return program.Post("StoreData", operation, data ?? new { }, token: token);
        }

        /// <summary>
        /// Same as Call, but signed with the second store's token, so edits stay away from the
        /// first store's prices.
        /// </summary>
        private JObject Edit(string operation, object data = null)
        {
            return program.Post("StoreData", operation, data ?? new { }, token: editor);
        }

        /// <summary>
        /// The answer's code is 0 (the answer is shown when it is not)
        /// </summary>
        private static JObject Ok(JObject res)
        {
            // The whole answer becomes the failure message, so a failing test shows the service's
            // Code and Msg.
            Assert.True((int)res["Code"] == 0, res.ToString());
            // Returning the answer lets a test wrap a call in Ok and read Data from it in one
            // line.
            return res;
        }

        /// <summary>
        /// Always asks for the first page, sorted by SortCode ascending. Only the page size
        /// changes.
        /// </summary>
        private static object Page(int rows = 20)
        {
            return new { Page = 1, Rows = rows, Sidx = "SortCode", Sord = "asc" };
        }

        #region 品类
        /// <summary>
        /// S1 is the only category whose GroupName is 款式, so it is the only id expected.
        /// </summary>
        [Fact]
        public void GetCategoryAnswersTheStyleGroup()
        {
            var res = Call("GetCategory");
            Ok(res);
            Assert.Equal(new[] { "S1" }, res["Data"].Select(t => (string)t["CategoryId"]));
        }

        /// <summary>
        /// C1 holds P1 and P3 in ERP_Product, so its count is 2.
        /// </summary>
        [Fact]
        public void IndexCategoryDataGroupsCategoriesAndCountsTheirProducts()
        {
            var res = Call("IndexCategoryData");
            var ring = res["Data"].First(g => (string)g["CategoryName"] == "品类")["CategoryData"].First(c => (string)c["CategoryId"] == "C1");
            Assert.Equal(2, (int)ring["Nums"]);
        }

        /// <summary>
        /// P1 and P3 are classified K1 and P2 is classified K2, which gives counts of 2 and 1.
        /// </summary>
        [Fact]
        public void ClassificationListCountsProductsPerGoldClassification()
        {
            var res = Call("ClassificationList");
            Assert.Equal(2, (int)res["Data"].First(t => (string)t["ClassificationId"] == "K1")["Nums"]);
            Assert.Equal(1, (int)res["Data"].First(t => (string)t["ClassificationId"] == "K2")["Nums"]);
        }
        #endregion

        #region 商品
        /// <summary>
        /// C1 covers P1 and P3, which gives a record count of 2 and codes G001 and G003. The codes
        /// are sorted because the answer's order is not part of the check.
        /// </summary>
        [Fact]
        public void ProductListFiltersByCategoryAndCounts()
        {
            var res = Call("ProductList", new { ProductSearch = new { Platform = 1, CategoryId = new[] { "C1" } }, Pagination = Page() });
            Ok(res);
            Assert.Equal(2, (int)res["RecordCount"]);
            Assert.Equal(new[] { "G001", "G003" }, res["Data"].Select(t => (string)t["GoodsNo"]).OrderBy(t => t));
        }

        /// <summary>
        /// G002 is the ProductCode of P2.
        /// </summary>
        [Fact]
        public void ProductReadsOneProductByItsCode()
        {
            var res = Call("Product", new { GoodsNo = "G002" });
            Ok(res);
            Assert.Equal("P2", (string)res["Data"]["ProductId"]);
        }

        /// <summary>
        /// Only P1 and P3 carry classification K1.
        /// </summary>
        [Fact]
        public void ProductListConditionNumsCountsMatchingProducts()
        {
            var res = Call("ProductListConditionNums", new { ProductSearch = new { ClassificationId = new[] { "K1" } } });
            Assert.Equal(2, (int)res["Data"]["GoodsNums"]);
        }

        /// <summary>
        /// In C1, T1 is found on P1 and in P3's list "T1,T2", so its count is 2.
        /// </summary>
        [Fact]
        public void ProductListConditionCountsPerCondition()
        {
            var res = Call("ProductListCondition", new { CategoryId = "C1" });
            Assert.Equal(2, (int)res["Data"]["ProductNums"]);
            Assert.Equal(2, (int)res["Data"]["TagList"].First(t => (string)t["Id"] == "T1")["Nums"]);
        }

        /// <summary>
        /// ST1 and ST2 belong to P1 and ST3 belongs to P2, so only B001 and B002 are expected.
        /// </summary>
        [Fact]
        public void ProductStockListListsTheStockOfAProduct()
        {
            var res = Call("ProductStockList", new { ProductId = "P1" });
            Ok(res);
            Assert.Equal(new[] { "B001", "B002" }, res["Data"].Select(t => (string)t["Barcode"]).OrderBy(t => t));
        }
        #endregion

        /// <summary>
        /// The category condition offers C1 and C2, the categories of the seeded products. S1 has
        /// no products and is not expected.
        /// </summary>
        [Fact]
        public void ProductListConditionModelOffersTheCategoriesOfTheProducts()
        {
            var res = Ok(Call("ProductListConditionModel", new { ProductSearch = new { Platform = 1 } }));
            var categories = res["Data"]["WinProductListConditionItems"].First(t => (string)t["SearchKey"] == "CategoryId")["SelectdItems"];
            Assert.Equal(new[] { "C1", "C2" }, categories.Select(t => (string)t["Id"]).OrderBy(t => t));
        }

        /// <summary>
        /// C2 holds only P2, and P2's only tag is T2.
        /// </summary>
        [Fact]
        public void ProductListConditionModel2GroupsTheConditionCounts()
        {
            var res = Ok(Call("ProductListConditionModel2", new { CategoryId = "C2" }));
            Assert.Equal(1, (int)res["Data"]["ProductNums"]);
            Assert.Equal("T2", (string)res["Data"]["Conditions"].First(t => (string)t["SearchKey"] == "TagId")["Items"].Single()["Id"]);
        }

        /// <summary>
        /// These lists are compared without sorting, so both the order and the values count. ST1
        /// comes before ST2: size 12 then 13, weight 3.5 then 3.8.
        /// </summary>
        [Fact]
        public void ProductStockConditionListsTheStockSizesAndWeights()
        {
            var res = Ok(Call("ProductStockCondition", new { GoodsNo = "G001" }));
            Assert.Equal(new[] { "12", "13" }, res["Data"]["SizeStrs"].Select(t => (string)t));
            Assert.Equal(new[] { "3.5", "3.8" }, res["Data"]["GoldWeightStrs"].Select(t => (string)t));
        }

        /// <summary>
        /// G001 is P1, and P1 has two stock rows.
        /// </summary>
        [Fact]
        public void ProductStockListV2ListsTheStockOfAStyle()
        {
            var res = Ok(Call("ProductStockListV2", new { GoodsNo = "G001" }));
            Assert.Equal(2, res["Data"].Count());
        }

        [Fact]
        public void ProductTopListListsTheRecommendedProductsWithTheirPrices()
        {
            // HOT lists P1 and P3 in ERP_ProductTop. The price check below uses P3's weight of
            // 5.0, its work fee of 12 and the BaseAU price of 600, reached through relation R1.
            var res = Ok(Call("ProductTopList", new { EnCode = "HOT" }));
            Assert.Equal(new[] { "P1", "P3" }, res["Data"].Select(t => (string)t["ProductId"]).OrderBy(t => t));
            // 5g × (600 + 12) = 3060，加价 2 倍
            Assert.Equal(6120, (double)res["Data"].First(t => (string)t["ProductId"] == "P3")["SellPrice"]);
        }

        /// <summary>
        /// B003 is the barcode of ST3, the only stock row of P2.
        /// </summary>
        [Fact]
        public void SearchProductByCodeFindsTheProductOfABarcode()
        {
            var res = Ok(Call("SearchProductByCode", new { SearchCode = "B003" }));
            Assert.Equal("P2", (string)res["Data"]["ProductId"]);
            Assert.Equal("G002", (string)res["Data"]["GoodsNo"]);
        }

        /// <summary>
        /// A loopback address serves as a picture the image search has no match for, so the
        /// expected answer is the no-data message.
        /// </summary>
        [Fact]
        public void SearchProductByPicAnswersAPictureTheImageServiceDoesNotKnow()
        {
            var res = Call("SearchProductByPic", new { ImageUrl = "http://127.0.0.1/none.png" });
            Assert.Equal("查无数据", (string)res["Msg"]);
        }

        #region 镶嵌
        /// <summary>
        /// P2 is the only product with InlayMark 1.
        /// </summary>
        [Fact]
        public void InlayProductListListsOnlyInlaidProducts()
        {
            var res = Ok(Call("InlayProductList", new { ProductSearch = new { Platform = 1 }, Pagination = Page() }));
            Assert.Equal(new[] { "G002" }, res["Data"].Select(t => (string)t["GoodsNo"]));
        }

        [Fact]
        public void InlayProductListPricesTheInlaidProductsFromTheirStock()
        {
            var res = Ok(Call("InlayProductList", new { ProductSearch = new { Platform = 1 }, Pagination = Page() }));
            // 供货价 3600（现货最低成本价）加价 2 倍为 7200，首版列表步骤见其不低于供货价再按 2 倍计
            Assert.Equal(14400, (double)res["Data"].Single()["SellPrice"]);
        }

        /// <summary>
        /// P2 and its only stock row ST3 both weigh 2.0, so 2 is the expected minimum.
        /// </summary>
        [Fact]
        public void InlayProductReadsAnInlaidProduct()
        {
            var res = Ok(Call("InlayProduct", new { GoodsNo = "G002" }));
            Assert.Equal(2, (double)res["Data"]["MinGoldWeight"]);
            Assert.NotEmpty(res["Data"]["Pictures"]);
        }

        /// <summary>
        /// ST3 costs 3600, and under the store's add-on, which has no batches configured, that is
        /// doubled to 7200. Its size is 45.
        /// </summary>
        [Fact]
        public void InlayProductStockListPricesTheInlaidStock()
        {
            var res = Ok(Call("InlayProductStockList", new { ProductId = "P2" }));
            var stock = res["Data"].Single();
            Assert.Equal("45", (string)stock["StockSize"]);
            Assert.Equal(7200, (double)stock["SellPrice"]);
        }

        /// <summary>
        /// C2 is the category of P2, the only inlaid product.
        /// </summary>
        [Fact]
        public void InlayProductConditionModelOffersTheInlaidCategoriesOnly()
        {
            var res = Ok(Call("InlayProductConditionModel", new { ProductSearch = new { Platform = 1 } }));
            var categories = res["Data"]["WinProductListConditionItems"].First(t => (string)t["SearchKey"] == "CategoryId")["SelectdItems"];
            Assert.Equal(new[] { "C2" }, categories.Select(t => (string)t["Id"]));
        }

        /// <summary>
        /// One inlaid product exists, so the count is 1.
        /// </summary>
        [Fact]
        public void InlayProductListConditionNumsCountsInlaidProducts()
        {
            var res = Ok(Call("InlayProductListConditionNums", new { ProductSearch = new { Platform = 1 } }));
            Assert.Equal(1, (int)res["Data"]["GoodsNums"]);
        }
        #endregion

        #region 首页品类
        /// <summary>
        /// The answer is keyed by gold type id. G9999 covers P1 and P3, so its value is 2.
        /// </summary>
        [Fact]
        public void GetClassificationListCountsTheGoldTypes()
        {
            var res = Ok(Call("GetClassificationList"));
            Assert.Equal(2, (int)res["Data"].First(t => (string)t["CategoryId"] == G9999)["CategoryValue"]);
        }

        /// <summary>
        /// These values come from the first store's stock rows in categories C1 and C2: two pieces
        /// in C1 (P1 and P3) and one in C2 (P2).
        /// </summary>
        [Fact]
        public void GetIndexCategoryDataListCountsProductsPerCategory()
        {
            var res = Ok(Call("GetIndexCategoryDataList"));
            Assert.Equal(2, (int)res["Data"].First(t => (string)t["CategoryId"] == "C1")["CategoryValue"]);
            Assert.Equal(1, (int)res["Data"].First(t => (string)t["CategoryId"] == "C2")["CategoryValue"]);
        }

        /// <summary>
        /// G9999 is the gold type of P1 and P3, which gives 2.
        /// </summary>
        [Fact]
        public void GetIndexSpecialListCountsTheGoldClassifications()
        {
            var res = Ok(Call("GetIndexSpecialList"));
            Assert.Equal(2, (int)res["Data"].First(t => (string)t["CategoryId"] == G9999)["CategoryValue"]);
        }

        /// <summary>
        /// The check only needs C1 to appear somewhere inside the style blocks. Order and the other
        /// members are not checked.
        /// </summary>
        [Fact]
        public void GetIndexCategoryListPlacesTheCategoriesInStyles()
        {
            var res = Ok(Call("GetIndexCategoryList"));
            var ids = res["Data"].SelectMany(s => s["CategoryList"]).Select(c => (string)c["ResWinCategoryData"]["CategoryId"]);
            Assert.Contains("C1", ids);
        }

        /// <summary>
        /// The seed holds three products, fewer than the six the test name gives for one block, so
        /// the list is expected to be empty.
        /// </summary>
        [Fact]
        public void GetIndexGenusListNeedsSixProductsForABlock()
        {
            var res = Ok(Call("GetIndexGenusList"));
            Assert.Empty(res["Data"]);
        }

        /// <summary>
        /// P1 and P3 share gold type G9999, and both are expected under the 足金999.9 heading.
        /// </summary>
        [Fact]
        public void GetGeneralIndexGenusListGroupsProductsByGoldType()
        {
            var res = Ok(Call("GetGeneralIndexGenusList"));
            var genus = res["Data"].First(t => (string)t["GenusName"] == "足金999.9");
            Assert.Equal(new[] { "P1", "P3" }, genus["ProductList"].Select(t => (string)t["ProductId"]).OrderBy(t => t));
        }

        /// <summary>
        /// C3 is the category with VersionMark 2. Its value of 2 matches the two V2 stock rows,
        /// P1-V2 and P3-V2, of the first store.
        /// </summary>
        [Fact]
        public void GetGeneralCategoryListListsTheStyleCategoriesWithCounts()
        {
            var res = Ok(Call("GetGeneralCategoryList", new { DataType = 12 }));
            Assert.Equal(2, (int)res["Data"].Single()["CategoryData"].First(t => (string)t["CategoryId"] == "C3")["CategoryValue"]);
        }

        /// <summary>
        /// Both V2 rows carry MainStoneMark 2, so C3 is expected alone.
        /// </summary>
        [Fact]
        public void GetGeneralCategoryModelReadsOneCategoryBlock()
        {
            var res = Ok(Call("GetGeneralCategoryModel", new { DataType = 12, MainStoneMark = 2 }));
            Assert.Equal(new[] { "C3" }, res["Data"]["CategoryData"].Select(t => (string)t["CategoryId"]));
        }

        /// <summary>
        /// DataType 3 is expected to count the same two V2 rows under C3.
        /// </summary>
        [Fact]
        public void GetIndexGeneralCategoryListCountsTheFinishedProducts()
        {
            var res = Ok(Call("GetIndexGeneralCategoryList", new { DataType = 3 }));
            Assert.Equal(2, (int)res["Data"]["CategoryData"].First(t => (string)t["CategoryId"] == "C3")["CategoryValue"]);
        }

        /// <summary>
        /// This request spells the paging fields in lower case. The list is newest first, so N2
        /// comes before N1.
        /// </summary>
        [Fact]
        public void GetHelpNewsListListsTheNewestArticleFirst()
        {
            var res = Ok(Call("GetHelpNewsList", new { Pagination = new { page = 1, rows = 10 } }));
            Assert.Equal(new[] { "售后说明", "如何下单" }, res["Data"].Select(t => (string)t["Title"]));
        }

        /// <summary>
        /// HOT is the only row in TJ_WisdomStore_ProductTops, and ERP_ProductTop links it to P1 and
        /// P3.
        /// </summary>
        [Fact]
        public void GetProductTopsModelListListsTheRecommendationsThatHaveProducts()
        {
            var res = Ok(Call("GetProductTopsModelList", new { Pagination = Page() }));
            Assert.Equal(new[] { "HOT" }, res["Data"].Select(t => (string)t["ProductTopId"]));
        }

        /// <summary>
        /// Both products of HOT are returned, sorted here because the answer's order is not
        /// checked.
        /// </summary>
        [Fact]
        public void GetProductTopsListListsTheProductsOfARecommendation()
        {
            var res = Ok(Call("GetProductTopsList", new { ProductTopId = "HOT", Pagination = Page() }));
            Assert.Equal(new[] { "P1", "P3" }, res["Data"].Select(t => (string)t["ProductId"]).OrderBy(t => t));
        }

        /// <summary>
        /// The request names only P2, so only PE2 is expected and PE1 is left out.
        /// </summary>
        [Fact]
        public void GetExpandPageListListsTheExpansionsOfTheProducts()
        {
            var res = Ok(Call("GetExpandPageList", new { ProductId = new[] { "P2" }, Pagination = Page() }));
            Assert.Equal(new[] { "PE2" }, res["Data"].Select(t => (string)t["ProductExpandMainId"]));
        }
        #endregion

        #region 加价
        /// <summary>
        /// The first store owns CAP1 (PA-RING) and CAP2 (PA-CHAIN).
        /// </summary>
        [Fact]
        public void GetResAddPriceListListsTheStoresAddOns()
        {
            var res = Ok(Call("GetResAddPriceList", new { Pagination = Page() }));
            Assert.Equal(new[] { "PA-CHAIN", "PA-RING" }, res["Data"].Select(t => (string)t["PriceAddId"]).OrderBy(t => t));
        }

        /// <summary>
        /// The full list comes from a 20-row page. A second request with one row per page must
        /// return one item while RecordCount still gives the total, which is 2 for CAP1 and CAP2.
        /// </summary>
        [Fact]
        public void GetResAddPriceListCountsAllTheAddOnsOnAPage()
        {
            var all = Ok(Call("GetResAddPriceList", new { Pagination = Page() }))["Data"].Count();
            var res = Ok(Call("GetResAddPriceList", new { Pagination = Page(1) }));
            Assert.Single(res["Data"]);
            Assert.Equal(all, (int)res["RecordCount"]);
        }

        /// <summary>
        /// The order is compared as given. It follows SortCode 1 then 2 in the common add-on table.
        /// </summary>
        [Fact]
        public void GetResCommonPriceAddListListsTheCommonAddOns()
        {
            var res = Ok(Call("GetResCommonPriceAddList"));
            Assert.Equal(new[] { "PA-RING", "PA-CHAIN" }, res["Data"].Select(t => (string)t["PriceAddId"]));
        }

        /// <summary>
        /// CPS1 and CPS2 are the two PA-RING bands, compared in SortCode order.
        /// </summary>
        [Fact]
        public void GetResCommonPriceSonAddListListsTheCommonSubsets()
        {
            var res = Ok(Call("GetResCommonPriceSonAddList"));
            Assert.Equal(new[] { "CPS1", "CPS2" }, res["Data"].Select(t => (string)t["CommonPriceSonAddId"]));
        }

        /// <summary>
        /// Relation R1 points PA-RING at the gold price named BaseAU, and BaseAU is priced at 600.
        /// </summary>
        [Fact]
        public void GetCustomerPriceRateCarriesTheGoldPriceIntoTheAddOns()
        {
            var res = Ok(Call("GetCustomerPriceRate"));
            var ring = res["Data"]["ClientAddPriceList"].First(t => (string)t["PriceAddId"] == "PA-RING");
            Assert.Equal(600, (double)ring["BaseGoldPrice"]);
        }

        /// <summary>
        /// The first store's add-ons both use CategoryId 3, so PA-CHAIN is among them.
        /// </summary>
        [Fact]
        public void GetCustomerPriceAddListListsTheAddOnsOfACategory()
        {
            var res = Ok(Call("GetCustomerPriceAddList", new { CategoryId = 3 }));
            Assert.Contains("PA-CHAIN", res["Data"]["ClientAddPriceList"].Select(t => (string)t["PriceAddId"]));
        }

        /// <summary>
        /// Both ids are given here. The next test gives only ClientAddPriceId.
        /// </summary>
        [Fact]
        public void GetAddPriceBatchListReadsOneAddOn()
        {
            var res = Ok(Call("GetAddPriceBatchList", new { PriceAddId = "PA-CHAIN", ClientAddPriceId = "CAP2" }));
            Assert.Equal("CAP2", (string)res["Data"]["ClientAddPriceId"]);
        }

        /// <summary>
        /// Only CAP2's id is sent. The add-on id PA-CHAIN is expected back in the shop search
        /// setting.
        /// </summary>
        [Fact]
        public void GetAddPriceBatchListReadsAnAddOnByItsIdAlone()
        {
            var res = Ok(Call("GetAddPriceBatchList", new { ClientAddPriceId = "CAP2" }));
            Assert.Equal("PA-CHAIN", (string)res["Data"]["ShopSearchSetting"]["PriceAddId"]);
        }

        /// <summary>
        /// Only products whose relations use PA-RING count here: P1 and P3 through R1.
        /// </summary>
        [Fact]
        public void GetMaxWorkFeeAnswersTheHighestFee()
        {
            var res = Ok(Call("GetMaxWorkFee", new { PriceAddId = "PA-RING" }));
            // 戒指加价下的产品（G001 其他工费 20、G003 为 0），不含项链 G002（50）
            Assert.Equal(20, (double)res["Data"]);
        }

        /// <summary>
        /// BaseAU is seeded at 600.
        /// </summary>
        [Fact]
        public void GetGlobalPriceListListsTheGoldPrices()
        {
            var res = Ok(Call("GetGlobalPriceList"));
            Assert.Equal(600, (double)res["Data"]["ClientGlobalPriceList"].First(t => (string)t["GoldName"] == "BaseAU")["Price"]);
        }

        /// <summary>
        /// Runs as the second store. Raising BaseAU by 5 is expected to show on that store's
        /// PA-RING row (CAP21), because R1 ties PA-RING to BaseAU.
        /// </summary>
        [Fact]
        public void EditCustomerGlobalPriceRaisesTheGoldPriceOfTheAddOns()
        {
            Ok(Edit("EditCustomerGlobalPrice", new { ClientGlobalPriceList = new[] { new { GoldName = "BaseAU", AddPriceCategory = 1, GoldPriceCategory = 1, GoldPriceUnitA = 5 } } }));
            var rows = Ok(Edit("GetResAddPriceList", new { Pagination = Page() }))["Data"];
            Assert.Equal(5, (double)rows.First(t => (string)t["PriceAddId"] == "PA-RING")["GoldPriceUnitA"]);
        }

        /// <summary>
        /// Sends a single band, 0 to 100 adding 30, for CAP21. Exactly one band for that add-on is
        /// then expected.
        /// </summary>
        [Fact]
        public void EditCustomerAddPriceSavesTheBatches()
        {
            var batch = new { AddPriceCategory = 2, StartSearch = 0, EndSearch = 100, AddPriceValue = 30, SortCode = 1 };
            Ok(Edit("EditCustomerAddPrice", new { ClientAddPriceModel = new { ClientAddPriceId = "CAP21", PriceAddId = "PA-RING", CategoryId = 3, AddPriceModel = 2, AddPriceCategory = 2, WorkFeeCategory = 1, ShopSearchSetting = new { PriceAddId = "PA-RING" }, AddPriceBatchList = new[] { batch } } }));
            var batches = Ok(Edit("GetResAddPriceBatchList", new { Pagination = Page() }))["Data"].Where(t => (string)t["ClientAddPriceId"] == "CAP21");
            Assert.Equal(30, (double)batches.Single()["AddPriceValue"]);
        }

        /// <summary>
        /// Resetting CAP21 is expected to replace its bands with the common PA-RING bands, 10 and
        /// 20, whatever earlier Edit tests saved.
        /// </summary>
        [Fact]
        public void ResetCustomerAddPriceRestoresTheCommonBatches()
        {
            Ok(Edit("ResetCustomerAddPrice", new { PriceAddId = "PA-RING", ClientAddPriceId = "CAP21" }));
            var batches = Ok(Edit("GetResAddPriceBatchList", new { Pagination = Page() }))["Data"].Where(t => (string)t["ClientAddPriceId"] == "CAP21");
            Assert.Equal(new[] { 10.0, 20.0 }, batches.Select(t => (double)t["AddPriceValue"]).OrderBy(t => t));
        }

        [Fact]
        public void GetResAddPriceBatchListListsTheAddOnBatches()
        {
            // This call comes before the direct insert. Seed does not create the batch table that
            // the insert writes to.
            Ok(Call("GetResAddPriceBatchList", new { Pagination = Page() }));
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ClientAddPriceBatch (ClientAddPriceBatchId, ClientAddPriceId, AddPriceCategory, StartSearch, EndSearch, AddPriceValue, SortCode) VALUES ('B-CAP2', 'CAP2', 2, 0, 50, 15, 1)");
            // 调用不带条件：列出全部批次
            var res = Ok(Call("GetResAddPriceBatchList", new { Pagination = Page(100) }));
            var batch = res["Data"].Single(t => (string)t["ClientAddPriceBatchId"] == "B-CAP2");
            Assert.Equal(15, (double)batch["AddPriceValue"]);
            Assert.Equal("CAP2", (string)batch["ClientAddPriceId"]);
        }

        /// <summary>
        /// The request sends CategoryId 4, but the stored row is expected to carry the common
        /// add-on's name and CategoryId 3, taken from CPA2.
        /// </summary>
        [Fact]
        public void EditReclaimAddPriceAddsTheAddOnFromTheCommonOne()
        {
            Ok(Edit("EditReclaimAddPrice", new { ClientAddPriceModel = new { PriceAddId = "PA-CHAIN", CategoryId = 4, ShopSearchSetting = new { PriceAddId = "PA-CHAIN" } } }));
            var rows = Ok(Edit("GetResAddPriceList", new { Pagination = Page() }))["Data"];
            Assert.Contains(rows, t => (string)t["PriceAddId"] == "PA-CHAIN" && (string)t["PriceAddName"] == "项链加价" && (int)t["CategoryId"] == 3);
        }

        [Fact]
        public void EditCustomerAddPriceRefusesMoreThanFiveGoldWeightRanges()
        {
            // Six ranges, 0 to 1 up to 5 to 6, one more than the allowed five.
            var ranges = Enumerable.Range(0, 6).Select(i => new { StartGold = i, EndGold = i + 1 }).ToArray();
            var res = Edit("EditCustomerAddPrice", new { ClientAddPriceModel = new { ClientAddPriceId = "CAP21", PriceAddId = "PA-RING", ShopSearchSetting = new { PriceAddId = "PA-RING", GoldWeightList = ranges } } });
            // Code 1 marks a refused request. Ok is not used here because it would fail on this
            // code.
            Assert.Equal(1, (int)res["Code"]);
            Assert.Equal("最大只能配置 5条 金重区间！", (string)res["Msg"]);
        }

        [Fact]
        public void EditCustomerAddPriceRefusesARangeThatEndsBeforeItStarts()
        {
            // The band starts at 50 and ends at 10, so its end is below its start.
            var batch = new { AddPriceCategory = 2, StartSearch = 50, EndSearch = 10, AddPriceValue = 30, SortCode = 1 };
            var res = Edit("EditCustomerAddPrice", new { ClientAddPriceModel = new { ClientAddPriceId = "CAP21", PriceAddId = "PA-RING", ShopSearchSetting = new { PriceAddId = "PA-RING" }, AddPriceBatchList = new[] { batch } } });
            Assert.Equal("区间结束值必须大于起始值！", (string)res["Msg"]);
        }
        #endregion

        #region 收藏
        /// <summary>
        /// Adds P1, checks the list, then removes it again so that later collection tests start
        /// from an empty list.
        /// </summary>
        [Fact]
        public void ACollectionIsAddedListedAndRemoved()
        {
            Ok(Call("EidtCustomerCollection", new { ProductId = "P1" }));
            var list = Ok(Call("GetCollectProductList", new { Pagination = Page() }));
            Assert.Equal(new[] { "P1" }, list["Data"].Select(t => (string)t["ProductId"]));

            Ok(Call("RemoveCustomerCollection", new { ProductIds = new[] { "P1" }, DeleteMark = 1 }));
            Assert.Empty(Ok(Call("GetCollectProductList", new { Pagination = Page() }))["Data"]);
        }

        /// <summary>
        /// The collection is removed before the assertion, so the list captured earlier is still
        /// checked while the store's collection is cleaned even if the check fails.
        /// </summary>
        [Fact]
        public void GetCollectProductListListsTheCollectedProducts()
        {
            Ok(Call("EidtCustomerCollection", new { ProductId = "P2" }));
            var list = Ok(Call("GetCollectProductList", new { Pagination = Page() }));
            Ok(Call("RemoveCustomerCollection", new { ProductIds = new[] { "P2" }, DeleteMark = 1 }));
            Assert.Contains("P2", list["Data"].Select(t => (string)t["ProductId"]));
        }

        /// <summary>
        /// A second call for the same product with DeleteMark 1 is expected to remove it again, not
        /// add it twice.
        /// </summary>
        [Fact]
        public void EidtCustomerCollectionWithDeleteMarkRemovesTheCollection()
        {
            Ok(Call("EidtCustomerCollection", new { ProductId = "P3" }));
            Ok(Call("EidtCustomerCollection", new { ProductId = "P3", DeleteMark = 1 }));
            Assert.DoesNotContain("P3", Ok(Call("GetCollectProductList", new { Pagination = Page() }))["Data"].Select(t => (string)t["ProductId"]));
        }

        /// <summary>
        /// No ProductIds are given, so the service is expected to answer with its empty-list
        /// message.
        /// </summary>
        [Fact]
        public void RemoveCustomerCollectionNeedsProducts()
        {
            Assert.Equal("产品ID集合不能为空！", (string)Call("RemoveCustomerCollection", new { DeleteMark = 1 })["Msg"]);
        }
        #endregion

        #region 浏览
        /// <summary>
        /// Posts one browse log per product id, with Category 2 and the visitor id as WechatId.
        /// Repeated ids give repeated logs.
        /// </summary>
        private void Browse(string visitor, params string[] productIds)
        {
            foreach (var productId in productIds)
            {
                Ok(Call("SaveBrowseApiLog", new { ProductId = productId, Category = 2, WechatId = visitor, WechatNickName = "小李" }));
            }
        }

        /// <summary>
        /// Three logs including the repeated P1, so 3 records are expected. The visitor id is used
        /// by this test only, so other tests' browsing does not change the count.
        /// </summary>
        [Fact]
        public void GetBrowseHistoryListsTheVisitorsBrowsing()
        {
            Browse("wx-history", "P1", "P1", "P3");
            var history = Ok(Call("GetBrowseHistory", new { Category = 2, VisitorId = "wx-history", Pagination = Page() }));
            Assert.Equal(3, (int)history["RecordCount"]);
        }

        /// <summary>
        /// Other tests also log browsing for this store, so the expected count is read from the log
        /// table at the time of the check.
        /// </summary>
        [Fact]
        public void GetBrowseProductModelCountsTheStoresBrowsing()
        {
            Browse("wx-model", "P1");
            var model = Ok(Call("GetBrowseProductModel", new { DateType = 1 }));
            Assert.Equal(Scalar("SELECT COUNT(*) FROM TJ_WisdomStore_CustomerApiLog WHERE CustomerId = 'C-store001' AND Category = 2"), (string)model["Data"].First(t => (int)t["Category"] == 2)["RowCnt"]);
        }

        /// <summary>
        /// P1 was browsed twice but is expected to appear once, next to P3.
        /// </summary>
        [Fact]
        public void GetBrowseProductDataListsTheBrowsedProducts()
        {
            Browse("wx-top", "P1", "P1", "P3");
            var top = Ok(Call("GetBrowseProductData", new { Category = 2, VisitorId = "wx-top", Pagination = Page() }));
            Assert.Equal(new[] { "P1", "P3" }, top["Data"].Select(t => (string)t["WinProduct"]["ProductId"]).OrderBy(t => t));
        }

        /// <summary>
        /// Every log is listed: two for P1 and one for P3, three in all.
        /// </summary>
        [Fact]
        public void GetBrowseProductData1ListsEachBrowsing()
        {
            Browse("wx-latest", "P1", "P1", "P3");
            var latest = Ok(Call("GetBrowseProductData1", new { Category = 2, VisitorId = "wx-latest", Pagination = Page() }));
            Assert.Equal(3, latest["Data"].Count());
        }

        /// <summary>
        /// The consumer id is read from the database, from the row stored under the OpenId given as
        /// WechatId.
        /// </summary>
        [Fact]
        public void GetVisitHistoryListsTheBrowsingOfAConsumer()
        {
            Ok(Call("SaveBrowseApiLog", new { ProductId = "P2", Category = 2, WechatId = "wx-visit", WechatNickName = "小张" }));
            var consumerMainId = Scalar("SELECT ConsumerMainId FROM TJ_WisdomStore_ConsumerMain WHERE OpenId = 'wx-visit'");
            var res = Ok(Call("GetVisitHistory", new { ConsumerMainId = consumerMainId, Pagination = Page() }));
            Assert.Equal(new[] { "P2" }, res["Data"].Select(t => (string)t["ProductId"]));
        }

        /// <summary>
        /// WechatId is left out, which triggers the missing-user message.
        /// </summary>
        [Fact]
        public void SaveBrowseApiLogNeedsTheSourceAndTheVisitor()
        {
            Assert.Equal("小程序用户信息不能为空", (string)Call("SaveBrowseApiLog", new { ProductId = "P1", Category = 2 })["Msg"]);
        }

        /// <summary>
        /// No ConsumerMainId is sent.
        /// </summary>
        [Fact]
        public void GetVisitHistoryNeedsAVisitor()
        {
            Assert.Equal("请求参数不能为空!", (string)Call("GetVisitHistory", new { Pagination = Page() })["Msg"]);
        }
        #endregion

        /// <summary>
        /// A token that no log-in issued is expected to give code 1005 and the expired-token
        /// message.
        /// </summary>
        [Fact]
        public void ARequestWithoutALoginIsRefused()
        {
            var res = program.Post("StoreData", "GetCategory", new { }, token: "not-logged-in");
            Assert.Equal(1005, (int)res["Code"]);
            Assert.Equal("Token失效过期!", (string)res["Msg"]);
        }

        /// <summary>
        /// Opens a separate connection to the program's database file. It returns the first column
        /// of the first row as text, or null when the query finds no row.
        /// </summary>
        private string Scalar(string sql)
        {
            using (var connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + program.DatabaseFile))
            {
                connection.Open();
                using (var command = new Mono.Data.Sqlite.SqliteCommand(sql, connection))
                {
                    return command.ExecuteScalar()?.ToString();
                }
            }
        }

        /// <summary>
        /// Logs in a fresh store, gives it a ring add-on whose CustomerId follows the pattern of
        /// the seeded C-store001 rows, then clears its integer id. Reading G001 must still succeed.
        /// </summary>
        [Fact]
        public void ProductAnswersForAStoreWithoutAnIntegerId()
        {
            string noInt = (string)program.LogIn("store-noint")["Token"];
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "CAP-noint", CustomerId = "C-store-noint", PriceAddId = "PA-RING", AddPriceCategory = 2, WorkFeeCategory = 2, AddPriceModel = 2, CategoryId = 3, PriceAddName = "戒指加价", SortCode = 1, CustomMark = 1 });
            program.Sql("UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = NULL WHERE CustomerId = 'C-store-noint'");
            var res = Ok(program.Post("StoreData", "Product", new { GoodsNo = "G001" }, token: noInt));
            Assert.Equal("P1", (string)res["Data"]["ProductId"]);
        }

        /// <summary>
        /// Same setup with the chain add-on. The inlaid product G002 must still report its minimum
        /// weight of 2.
        /// </summary>
        [Fact]
        public void InlayProductAnswersForAStoreWithoutAnIntegerId()
        {
            string noInt = (string)program.LogIn("store-noint-inlay")["Token"];
            program.Row("TJ_WisdomStore_ClientAddPrice", new { ClientAddPriceId = "CAP-noint-inlay", CustomerId = "C-store-noint-inlay", PriceAddId = "PA-CHAIN", AddPriceCategory = 2, WorkFeeCategory = 2, AddPriceModel = 2, CategoryId = 3, PriceAddName = "项链加价", SortCode = 1, CustomMark = 1 });
            program.Sql("UPDATE TJ_WisdomStore_ClientCustomerMain SET CustomerIntId = NULL WHERE CustomerId = 'C-store-noint-inlay'");
            var res = Ok(program.Post("StoreData", "InlayProduct", new { GoodsNo = "G002" }, token: noInt));
            Assert.Equal(2, (double)res["Data"]["MinGoldWeight"]);
        }
    }
}
