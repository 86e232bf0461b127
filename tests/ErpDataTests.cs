/*
 * Checks that the two service generations, StoreData and StoreDataV2, give the same answers from
 * one set of ERP_* rows. The single test seeds a price system, a logged-in store, one product with
 * two categories, one classification, three stock pieces and two help articles. The local helper
 * Both sends each operation to both services with the same token and data, then compares a
 * projection of each Data. The stock list and size condition are posted separately, because only
 * their record counts, barcodes and sizes are compared.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The ERP data API stand-in behind both service generations: StoreData reaches it through evrador's service reference,
    /// StoreDataV2 through zbs's; on one program database both read the same ERP_* rows.
    /// </summary>
    public class ErpDataTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// One instance comes from xUnit's class fixture and is shared by every test in this class.
        /// </summary>
        private readonly RunningProgram program;

        public ErpDataTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void StoreDataAndStoreDataV2AnswerFromTheSameErpRows()
        {
            // The ERP_Product row below uses PriceSystem.GoldTypeId, so the price system is seeded
            // before the product.
            program.SeedPriceSystem();
            var login = program.LogIn("erp-both");
            string token = (string)login["Token"];
            // The product id and goods number here match the ERP_Product and ERP_Stock rows that
            // follow.
            program.SeedProduct("P-erp", (string)login["CustomerId"], "古法戒指", 1, "GN-erp");
            program.Row("ERP_Category", new { CategoryId = "cat-ring", CategoryName = "戒指", GroupName = "款式", SortCode = 1 });
            program.Row("ERP_Category", new { CategoryId = "cat-chain", CategoryName = "项链", GroupName = "款式", SortCode = 2 });
            program.Row("ERP_Classification", new { ClassificationId = "cls-gf", ClassificationName = "古法金", SortCode = 1 });
            program.Row("ERP_Product", new { ProductId = "P-erp", ProductCode = "GN-erp", ProductName = "古法戒指", CategoryId = "cat-ring", CategoryItemId = "ci-ring", ClassificationId = "cls-gf", GoldTypeId = PriceSystem.GoldTypeId, PriceMechanismId = "PM-erp", GoldWeight = 10.0, WorkFee = 10.0, InlayMark = 0, SortCode = 1 });
            // Two enabled pieces (sizes 16 and 17) and one with EnabledMark 0 (size 18); only the
            // first two are expected in the stock list and size list.
            program.Row("ERP_Stock", new { StockId = "ST-erp-1", ProductId = "P-erp", GoodsNo = "GN-erp", Barcode = "BC-erp-1", GoldWeight = 10.2, StockSize = "16", CostPrice = 0.0, EnabledMark = 1 });
            program.Row("ERP_Stock", new { StockId = "ST-erp-2", ProductId = "P-erp", GoodsNo = "GN-erp", Barcode = "BC-erp-2", GoldWeight = 9.8, StockSize = "17", CostPrice = 0.0, EnabledMark = 1 });
            program.Row("ERP_Stock", new { StockId = "ST-erp-3", ProductId = "P-erp", GoodsNo = "GN-erp", Barcode = "BC-erp-3", GoldWeight = 9.9, StockSize = "18", CostPrice = 0.0, EnabledMark = 0 });
            program.Row("ERP_HelpNews", new { NewsId = "N-erp-1", Title = "如何下单", Content = "先选款", EnabledMark = 1, CreateDate = "2026-01-05 09:00:00" });
            program.Row("ERP_HelpNews", new { NewsId = "N-erp-2", Title = "售后说明", Content = "七天", EnabledMark = 1, CreateDate = "2026-01-06 09:00:00" });

            // The projection turns each Data into a joined string, so the two answers are compared
            // by content. The assert message carries both raw replies, and the V1 Data is returned
            // for the checks that follow.
            JToken Both(string operation, object data, System.Func<JToken, object> answer)
            {
                var v1 = program.Post("StoreData", operation, data, token: token);
                var v2 = program.Post("StoreDataV2", operation, data, token: token);
                Assert.True((int)v1["Code"] == 0 && (int)v2["Code"] == 0, v1 + "\n" + v2);
                Assert.Equal(answer(v1["Data"]), answer(v2["Data"]));
                return v1["Data"];
            }

            // Each entry is flattened as group:id:name:count, so a difference in any field, or in
            // the order, fails the comparison.
            var groups = Both("IndexCategoryData", new { }, d => string.Join(";", d.SelectMany(g => g["CategoryData"].Select(t => $"{g["CategoryName"]}:{t["CategoryId"]}:{t["CategoryName"]}:{t["Nums"]}"))));
            // The ring category counts the one seeded product and the chain category counts none;
            // the expected order follows the rows' SortCode, 1 then 2.
            Assert.Equal(new[] { ("cat-ring", 1), ("cat-chain", 0) }, groups.Single(g => (string)g["CategoryName"] == "款式")["CategoryData"].Select(t => ((string)t["CategoryId"], (int)t["Nums"])));
            var classifications = Both("ClassificationList", new { }, d => string.Join(";", d.Select(t => $"{t["ClassificationId"]}:{t["ClassificationName"]}:{t["Nums"]}")));
            // One classification, counted against the one product that refers to it.
            Assert.Equal(("古法金", 1), ((string)classifications.Single()["ClassificationName"], (int)classifications.Single()["Nums"]));
            // Page 1 with 10 rows holds both articles; the later-created one is expected first.
            var news = Both("GetHelpNewsList", new { Pagination = new { page = 1, rows = 10 } }, d => string.Join(";", d.Select(t => (string)t["Title"])));
            Assert.Equal(new[] { "售后说明", "如何下单" }, news.Select(t => (string)t["Title"]));
            // the stock of one style: the ERP answers its two enabled pieces to both (StoreData leaves out pieces it has no store price for)
            var v1Stock = program.Post("StoreData", "ProductStockList", new { ProductId = "P-erp" }, token: token);
            var v2Stock = program.Post("StoreDataV2", "ProductStockList", new { ProductId = "P-erp" }, token: token);
            // Both services report two records, which agrees with the disabled third piece being
            // left out.
            Assert.Equal((2, 2), ((int)v1Stock["RecordCount"], (int)v2Stock["RecordCount"]));
            // Barcodes are sorted before comparing, so the order in which the service returns them
            // does not matter.
            Assert.Equal(new[] { "BC-erp-1", "BC-erp-2" }, v2Stock["Data"].Select(t => (string)t["Barcode"]).OrderBy(t => t));
            // SizeStrs lists only the enabled pieces' sizes; this is asked of StoreData alone.
            var sizes = program.Post("StoreData", "ProductStockCondition", new { GoodsNo = "GN-erp" }, token: token)["Data"]["SizeStrs"];
            Assert.Equal(new[] { "16", "17" }, sizes.Select(t => (string)t));
        }
    }
}
