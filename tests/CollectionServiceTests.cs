/*
 * Exercises the CollectionService through the shared RunningProgram. Tests log in as separate
 * store accounts and record views with SaveCollectionLog, or write CustomerApiLog rows straight
 * into the database. They then check the analyses and exports built from that data. Each raw
 * insert comes after a call to an operation that uses the same table, so the table is in place
 * before the insert. Export tests read the file behind the returned URL, check its tab-separated
 * rows and then delete it. Dates are written relative to now by Day, so the date-range filters see
 * the same offsets on any day the tests run.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Text;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The CollectionService's operations (browsing logs, store analyses and exports), through the running program.
    /// </summary>
    public class CollectionServiceTests : IClassFixture<RunningProgram>
    {
        private const string Service = "CollectionService";

        private readonly RunningProgram program;

        public CollectionServiceTests(RunningProgram program)
        {
            this.program = program;
            // 采集字典：先于任何品类上传写入（程序缓存字典）
            Call(program.LogIn("coll-setup"), "CategoryInfoAnalysis", new { });
            // xUnit builds a new instance of this class for every test, so this constructor runs
            // many times. insert or ignore keeps the repeat runs from failing on the DicIds 101
            // and 102 that are already present. Entry 101 counts cls-bangle and cat-bangle; entry
            // 102 counts cat-necklace and gt-au. The category tests below depend on exactly these
            // lists.
            program.Sql("insert or ignore into TJ_Collection_CollectionDic (DicId, DicName, LevelList, SortCode) values "
                + "(101, '足金手镯', 'cls-bangle,cat-bangle', 1), (102, '黄金项链', 'cat-necklace,gt-au', 2)");
        }

        /// <summary>
        /// Posts to CollectionService with the login's token, or an empty token when login is null.
        /// It uses app id 21 unless told otherwise; the first test shows that the app id decides
        /// which Category a saved view is filed under.
        /// </summary>
        private JObject Call(JObject login, string operation, object data, string appId = "21")
        {
            return program.Post(Service, operation, data, token: login == null ? "" : (string)login["Token"], appId: appId);
        }

        private static string Day(int daysAgo)
        {
            // Local time minus daysAgo days, in the same yyyy-MM-dd HH:mm:ss text form the seeded
            // rows store. Day(0) is now, and Day(40) falls outside the DateType 2 range used
            // below.
            return DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static string ExportedFile(JObject res)
        {
            // Fails the test unless the export succeeded. Data is then a file URL: its LocalPath
            // is read as UTF-8 and the file is deleted, so runs leave no export files behind.
            Assert.Equal(0, (int)res["Code"]);
            string file = new Uri((string)res["Data"]).LocalPath;
            string content = File.ReadAllText(file, Encoding.UTF8);
            File.Delete(file);
            return content;
        }

        private void ApiLogs(string customerId, params (int category, string visitor, string nick, string product, int daysAgo)[] logs)
        {
            // Each tuple becomes one log row for the given store. The visitor goes into
            // StoreCustomerId for category 1 and into WechatId for category 2, and the other
            // column stays empty. CreateDate is set daysAgo days back.
            program.Sql("insert into TJ_WisdomStore_CustomerApiLog (ApiLogId, Category, CustomerId, StoreCustomerId, WechatId, WechatNickName, KeyData, CreateDate) values "
                + string.Join(", ", logs.Select(l => $"('{Guid.NewGuid()}', {l.category}, '{customerId}', '{(l.category == 1 ? l.visitor : "")}', '{(l.category == 2 ? l.visitor : "")}', '{l.nick}', '{l.product}', '{Day(l.daysAgo)}')")));
        }

        [Fact]
        public void SaveCollectionLogRecordsViewsByAppAndBrowseModelCountsThem()
        {
            var login = program.LogIn("coll-save");
            Assert.Equal("数据处理成功", (string)Call(login, "SaveCollectionLog", new { DataValue = "P-1" })["Msg"]);
            Call(login, "SaveCollectionLog", new { DataValue = "P-2" });
            // Two views are saved under app 21 and one under app 22, so the browse model must
            // report 2 rows for Category 1 and 1 for Category 2.
            Call(login, "SaveCollectionLog", new { DataValue = "P-3" }, appId: "22");

            var res = Call(login, "GetBrowseProductModel", new { });

            Assert.Equal(0, (int)res["Code"]);
            Assert.Equal(2, (int)res["Data"].First(t => (int)t["Category"] == 1)["RowCnt"]);
            Assert.Equal(1, (int)res["Data"].First(t => (int)t["Category"] == 2)["RowCnt"]);
        }

        [Fact]
        public void BrowseHistorySumsTheVisitorsViewsByProduct()
        {
            var login = program.LogIn("coll-history");
            // P-A is viewed three times and P-B once; the history must collapse these into two
            // products with 3 and 1 views.
            foreach (var product in new[] { "P-A", "P-B", "P-A", "P-A" })
            {
                Call(login, "SaveCollectionLog", new { DataValue = product });
            }

            var res = Call(login, "GetBrowseHistory", new { Category = 1, Pagination = new { Page = 1, Rows = 10 } });

            Assert.Equal(2, (int)res["RecordCount"]);
            Assert.Equal(3, (int)res["Data"].First(t => (string)t["ProductId"] == "P-A")["Pageviews"]);
            Assert.Equal(1, (int)res["Data"].First(t => (string)t["ProductId"] == "P-B")["Pageviews"]);
        }

        [Fact]
        public void CategoryAnalysisSumsUploadedFacetsByDictionaryAndRanksThem()
        {
            var login = program.LogIn("coll-category");
            // This single upload touches cls-bangle (entry 101), cat-necklace and gt-au (both in
            // entry 102), and tag-none (in no entry). So entry 102 counts 2 and entry 101 counts
            // 1, and they are ranked 1 and 2 by views.
            Call(login, "SaveCollectionLog", new { ClassificationId = new[] { "cls-bangle" }, CategoryItemId = new[] { "cat-necklace" }, GoldTypeItemId = new[] { "gt-au" }, TagItemId = new[] { "tag-none" } });

            var res = Call(login, "CategoryInfoAnalysis", new { Pagination = new { Page = 1, Rows = 10 } });

            var rows = res["Data"].ToList();
            Assert.Equal(2, (int)res["RecordCount"]);
            Assert.Equal(("黄金项链", 2, 1), ((string)rows[0]["MaterialCategory"], (int)rows[0]["Pageviews"], (int)rows[0]["SortCode"]));
            Assert.Equal(("足金手镯", 1, 2), ((string)rows[1]["MaterialCategory"], (int)rows[1]["Pageviews"], (int)rows[1]["SortCode"]));
        }

        [Fact]
        public void CategoryAnalysisCountsNothingForAnIdInNoDictionaryEntry()
        {
            var login = program.LogIn("coll-unknown");
            // gt-none is in no LevelList, so only gt-au counts, giving one row with 1 view.
            Call(login, "SaveCollectionLog", new { GoldTypeItemId = new[] { "gt-au", "gt-none" } });

            var row = Call(login, "CategoryInfoAnalysis", new { Pagination = new { Page = 1, Rows = 10 } })["Data"].Single();

            Assert.Equal(("黄金项链", 1), ((string)row["MaterialCategory"], (int)row["Pageviews"]));
        }

        [Fact]
        public void CustomerAnalysisSumsViewsByVisitorWithinTheDateRange()
        {
            var login = program.LogIn("coll-customer");
            string store = (string)login["CustomerId"];
            Call(login, "CustomerInfoAnalysis", new { });
            // Inside the range are V-1 with two views, V-2 with one (its 40-day-old view is
            // dropped) and one view by the logged-in account itself. W-1 is category 2 and is left
            // out, so three visitors remain.
            ApiLogs(store, (1, "V-1", "小王", "P-1", 0), (1, "V-1", "小王", "P-2", 1), (1, "V-2", "小李", "P-1", 2), (1, "V-2", "小李", "P-1", 40), (1, (string)login["UserId"], "", "P-3", 0), (2, "W-1", "微信客", "P-3", 0));

            var res = Call(login, "CustomerInfoAnalysis", new { Category = 1, DateType = 2, Pagination = new { Page = 1, Rows = 10, Sidx = "Pageviews" } });

            Assert.Equal(3, (int)res["RecordCount"]);
            Assert.Equal(2, (int)res["Data"].First(t => (string)t["NickName"] == "小王")["Pageviews"]);
            Assert.Equal(1, (int)res["Data"].First(t => (string)t["NickName"] == "小李")["Pageviews"]);
            // A visitor id equal to the account's UserId is expected to show the store account's
            // nickname and mobile, not the empty nick stored in the log.
            var account = res["Data"].First(t => (string)t["VisitorId"] == (string)login["UserId"]);
            Assert.Equal(("门店coll-customer", "13800000000"), ((string)account["NickName"], (string)account["Mobile"]));
        }

        [Fact]
        public void SingleItemAnalysisRanksProductsByViews()
        {
            var login = program.LogIn("coll-single");
            string store = (string)login["CustomerId"];
            Call(login, "CustomerInfoAnalysis", new { });
            // No Category filter is given, so views of both kinds count. P-9 has 3 views across
            // both categories and ranks first; P-7 has 1 and ranks second.
            ApiLogs(store, (1, "V-1", "a", "P-9", 0), (2, "W-1", "b", "P-9", 0), (1, "V-2", "c", "P-7", 0), (1, "V-2", "c", "P-9", 0));

            var res = Call(login, "GetSingleItemAnalysis", new { Pagination = new { Page = 1, Rows = 10 } });

            var rows = res["Data"].ToList();
            Assert.Equal(("P-9", 3, 1), ((string)rows[0]["ProductId"], (int)rows[0]["Pageviews"], (int)rows[0]["SortCode"]));
            Assert.Equal(("P-7", 1, 2), ((string)rows[1]["ProductId"], (int)rows[1]["Pageviews"], (int)rows[1]["SortCode"]));
        }

        [Fact]
        public void SingleItemAnalysisWithoutPagingGivesAllProducts()
        {
            var login = program.LogIn("coll-nopage");
            string store = (string)login["CustomerId"];
            Call(login, "CustomerInfoAnalysis", new { });
            ApiLogs(store, (1, "V-1", "a", "P-5", 0), (1, "V-2", "b", "P-6", 0), (1, "V-2", "b", "P-6", 0));

            // Without Pagination, all products come back with the most viewed first: P-6 with 2
            // views before P-5 with 1.
            var res = Call(login, "GetSingleItemAnalysis", new { });

            Assert.Equal(2, (int)res["RecordCount"]);
            Assert.Equal(new[] { "P-6", "P-5" }, res["Data"].Select(t => (string)t["ProductId"]));
        }

        [Fact]
        public void BrowseProductDataAnswersTheBrowsedProductsOfTheStore()
        {
            var login = program.LogIn("coll-products");
            string store = (string)login["CustomerId"];
            Call(login, "CustomerInfoAnalysis", new { });
            ApiLogs(store, (1, "V-1", "a", "G-1", 0), (1, "V-1", "a", "G-2", 0), (2, "W-1", "b", "G-3", 0));
            // Logs alone give an empty list; a browsed product is returned only once a product row
            // exists for it.
            Assert.Empty(Call(login, "GetBrowseProductData", new { Category = 1 })["Data"]);
            // G-3 is viewed only under category 2, so the Category 1 query must return just G-1
            // and G-2 once the products are seeded.
            program.SeedPriceSystem();
            program.SeedProduct("G-1", store, "足金手镯", 1);
            program.SeedProduct("G-2", store, "黄金项链", 2);
            program.SeedProduct("G-3", store, "金条", 3);

            var res = Call(login, "GetBrowseProductData", new { Category = 1 });

            Assert.Equal(2, res["Data"].Count());
            Assert.Contains(res["Data"], t => (string)t["WinProduct"]["Title"] == "足金手镯");
            Assert.Contains(res["Data"], t => (string)t["WinProduct"]["Title"] == "黄金项链");
        }

        [Fact]
        public void AnalysisExportsWriteTheirRowsToAFile()
        {
            var login = program.LogIn("coll-export");
            string store = (string)login["CustomerId"];
            Call(login, "CustomerInfoAnalysis", new { });
            // 小张 views P-5 twice and P-6 once, 3 views in all.
            ApiLogs(store, (1, "V-1", "小张", "P-5", 0), (1, "V-1", "小张", "P-6", 0), (1, "V-1", "小张", "P-5", 0));
            // One category upload, counted under dictionary entry 101.
            Call(login, "SaveCollectionLog", new { CategoryItemId = new[] { "cat-bangle" } });
            // Called before the raw insert into TJ_WisdomStore_Product so that the table is there
            // to receive the row. Only P-5 gets a product row, with a cover picture.
            Call(login, "GetBrowseProductData", new { Category = 1 });
            program.Sql($"insert into TJ_WisdomStore_Product (ProductId, CustomerId, Title, CoverPicture) values ('P-5', '{store}', '足金手镯', 'http://127.0.0.1/p5.jpg')");

            // ShowType picks the export: 1 gives one row per customer, 2 one row per dictionary
            // category, and 3 one row per product.
            string customers = ExportedFile(Call(login, "GetAnalysisResultPath", new { ShowType = 1 }));
            string categories = ExportedFile(Call(login, "GetAnalysisResultPath", new { ShowType = 2 }));
            string items = ExportedFile(Call(login, "GetAnalysisResultPath", new { ShowType = 3 }));

            Assert.Contains("客户数据导出", customers);
            // 小张's row carries the 3 views, with two empty columns between the name and the count.
            Assert.Contains("小张\t\t\t3\t", customers);
            Assert.Contains("足金手镯\t1\t1", categories);
            // P-5's row shows its cover picture, 2 views and rank 1. P-6 has no product row, yet
            // it still appears with 1 view and rank 2.
            Assert.Contains("http://127.0.0.1/p5.jpg\t2\t1", items);
            Assert.Contains("\t1\t2", items);
        }

        [Fact]
        public void ValidOrderDetailsExportHoldsTheValidOrdersOfThePeriod()
        {
            var login = program.LogIn("coll-orders");
            string store = (string)login["CustomerId"];
            // With no orders in the period, the export answers a no-data message instead of a
            // path.
            var empty = Call(login, "GetValidOrderDetails", new { StartDate = Day(3), EndDate = Day(0) });
            Assert.Equal("暂无数据", (string)empty["Msg"]);
            // Of the three orders, only O-1 is both valid and inside the period: O-2 has
            // OrderState -1, and O-3 is 30 days old.
            program.Sql("insert into TJ_WisdomStore_ClientOrderToc (OrderId, OrderNo, CustomerId, NickName, Mobile, TotalPrice, OrderState, CreateDate) values "
                + $"('O-1', 'NO-1', '{store}', '小周', '13800000000', 1200, 2, '{Day(1)}'), ('O-2', 'NO-2', '{store}', '小吴', '13900000000', 800, -1, '{Day(1)}'), ('O-3', 'NO-3', '{store}', '小郑', '13700000000', 500, 2, '{Day(30)}')");
            program.Sql("insert into TJ_WisdomStore_ClientOrderEntryToc (OrderEntryId, OrderId, Title, GoldWeight, Quantity, AddFee) values "
                + "('E-1', 'O-1', '足金手镯', 10, 1, 5), ('E-2', 'O-1', '黄金项链', 4, 2, 3), ('E-3', 'O-2', '金条', 20, 1, 0), ('E-4', 'O-3', '金珠', 1, 1, 0)");

            string file = ExportedFile(Call(login, "GetValidOrderDetails", new { StartDate = Day(3), EndDate = Day(0) }));

            // O-1's first entry row lists, tab-separated, the order number, the total, the buyer
            // as name/mobile, the title, gold weight 10, quantity 1 and add fee 5, ending in 50.
            // Both of O-1's entries appear, and neither excluded order does.
            Assert.Contains("NO-1\t1200\t\t\t小周/13800000000\t足金手镯\t\t\t10\t1\t\t\t5\t50", file);
            Assert.Contains("黄金项链", file);
            Assert.DoesNotContain("NO-2", file);
            Assert.DoesNotContain("NO-3", file);
        }

        [Fact]
        public void ValidOrderDetailsChecksItsDates()
        {
            var login = program.LogIn("coll-orders");
            Assert.Equal("请输入日期！", (string)Call(login, "GetValidOrderDetails", new { StartDate = Day(3) })["Msg"]);
            // A missing EndDate is refused, and a span of about 200 days is refused as outside the
            // allowed time range.
            Assert.Equal("超出时间区间限制！", (string)Call(login, "GetValidOrderDetails", new { StartDate = Day(200), EndDate = Day(0) })["Msg"]);
        }

        [Fact]
        public void WalletDetailExportHoldsTheStoresBalanceChangesOfThePeriod()
        {
            var login = program.LogIn("coll-wallet");
            string store = (string)login["CustomerId"];
            // The dates are checked before any lookup, and an empty period gives a no-records
            // message rather than a file.
            Assert.Equal("请输入日期！", (string)Call(login, "GetWalletDetailPath", new { StartDate = Day(3) })["Msg"]);
            Assert.Equal("暂无记录", (string)Call(login, "GetWalletDetailPath", new { StartDate = Day(3), EndDate = Day(0) })["Msg"]);
            // W-1 and W-2 are this store's balance changes within the last three days. W-3 is 40
            // days old and W-4 belongs to another store, so neither may appear in the file.
            program.Sql("insert into CyteVex_WalletBalanceLog (BalanceLogId, CustomerId, ChangeAction, ChangeAmount, Balance, Remark, CreateDate) values "
                + $"('W-1', '{store}', 1, 500, 500, '充值', '{Day(2)}'), ('W-2', '{store}', 2, 120, 380, '订单扣款', '{Day(1)}'), ('W-3', '{store}', 2, 80, 300, '上月扣款', '{Day(40)}'), ('W-4', 'other-store', 1, 999, 999, '别家', '{Day(1)}')");

            string file = ExportedFile(Call(login, "GetWalletDetailPath", new { StartDate = Day(3), EndDate = Day(0) }));

            Assert.Contains("\t1\t500\t500\t充值", file);
            Assert.Contains("\t2\t120\t380\t订单扣款", file);
            Assert.DoesNotContain("上月扣款", file);
            Assert.DoesNotContain("别家", file);
        }

        [Fact]
        public void SaveCollectionLogRefusesABadTokenButAnalysesNeedOne()
        {
            // A bad token is refused here with 1005, unlike the 1004 that AppData answers.
            var badToken = program.Post(Service, "SaveCollectionLog", new { DataValue = "P-1" }, token: "no-such-token");
            Assert.Equal(1005, (int)badToken["Code"]);
            Assert.Equal("Token失效过期!", (string)badToken["Msg"]);

            // With no token at all, SaveCollectionLog still succeeds, while an analysis operation
            // refuses the missing token.
            var anonymous = program.Post(Service, "SaveCollectionLog", new { DataValue = "P-1" });
            Assert.Equal("数据处理成功", (string)anonymous["Msg"]);

            var analysis = program.Post(Service, "CustomerInfoAnalysis", new { });
            Assert.Equal("Token不存在!", (string)analysis["Msg"]);
        }
    }
}
