/*
 * Drives the AppData operations through the RunningProgram fixture that xUnit shares across the
 * class. Each test seeds rows with raw SQL, logs a store in for a token, posts one operation and
 * checks the JSON reply's Code, Msg and Data. Insert creates a table before writing when the table
 * does not exist yet, so seeding works whether or not the program has already made it. Store
 * supplies the token and the store's CustomerId, which stock rows need so they are counted for
 * that store. Each test seeds rows under ids of its own and looks up only those.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The AppData service's operations (home-page categories and price add-ons), through the running program.
    /// </summary>
    public class AppDataTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// The single RunningProgram that xUnit hands to every test of this class; all requests and
        /// SQL statements go through it.
        /// </summary>
        private readonly RunningProgram program;

        public AppDataTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void AnUnknownTokenIsRefusedAndAMissingOneOnlyWhereTheCodeAsksForIt()
        {
            // An unrecognised token is expected to be refused with code 1004 before any category
            // lookup happens.
            var unknown = program.Post("AppData", "GetCategoryList", token: "no-such-token");
            Assert.Equal(1004, (int)unknown["Code"]);
            Assert.Equal("Token失效过期!", (string)unknown["Msg"]);

            // With a body but no token at all, GetPriceAddList answers code 1 and a
            // token-does-not-exist message, which differs from the 1004 given for a bad token.
            var priceAdds = program.Post("AppData", "GetPriceAddList", new { });
            Assert.Equal(1, (int)priceAdds["Code"]);
            Assert.Equal("Token不存在!", (string)priceAdds["Msg"]);

            // GetGeneralCategoryList refuses only an auth error itself; the category helper answers nothing to a charging-cabinet app without a token
            var general = program.Post("AppData", "GetGeneralCategoryList", new { });
            Assert.Equal(0, (int)general["Code"]);
            // Data comes back as an explicit JSON null rather than an empty array, so the check is
            // on the token type.
            Assert.Equal(JTokenType.Null, general["Data"].Type);
        }

        /// <summary>
        /// Rows into a table that the program makes on first use (made here first if need be).
        /// </summary>
        private void Insert(string table, string columns, string values)
        {
            // Builds the CREATE from the column list: the first column becomes a TEXT primary key
            // and the rest get no declared type. For example, 'CategoryId,CategoryName,ParentId'
            // gives (CategoryId TEXT PRIMARY KEY, CategoryName, ParentId). IF NOT EXISTS leaves a
            // table the program already made untouched.
            program.Sql($"CREATE TABLE IF NOT EXISTS {table} ({columns.Split(',')[0]} TEXT PRIMARY KEY, {string.Join(", ", columns.Split(',').Skip(1))})");
            // values is pasted in as it is, so it must hold complete, already quoted tuples such
            // as ('a','b',1),('c','d',2).
            program.Sql($"INSERT INTO {table} ({columns}) VALUES {values}");
        }

        /// <summary>
        /// Logs in and returns the token; the out parameter gives back the logged-in store's
        /// CustomerId so that seeded stock can be tied to that store.
        /// </summary>
        private string Store(out string customerId)
        {
            JObject login = program.LogIn();
            customerId = (string)login["CustomerId"];
            return (string)login["Token"];
        }

        [Fact]
        public void CategoryListIsTheTopLevelCategoriesInTheirOrder()
        {
            // Two top-level rows (ParentId '0'): the ring with SortCode 2 and the pendant with
            // SortCode 1. A third row is a child of the ring and must not appear in the list.
            Insert("TJ_WisdomStore_Category", "CategoryId,CategoryName,ParentId,ImageUrl,SortCode",
                "('cat-ring','戒指','0','ring.png',2),('cat-pendant','吊坠','0','pendant.png',1),('cat-ring-band','素圈','cat-ring','band.png',3)");
            string token = Store(out _);

            var res = program.Post("AppData", "GetCategoryList", token: token);

            Assert.Equal(0, (int)res["Code"]);
            var names = res["Data"].Select(t => (string)t["CategoryName"]).ToList();
            // The pendant, with SortCode 1, must come before the ring, with SortCode 2, even
            // though it was inserted second.
            Assert.True(names.IndexOf("吊坠") >= 0 && names.IndexOf("吊坠") < names.IndexOf("戒指"));
            Assert.DoesNotContain("素圈", names);
            Assert.Equal("ring.png", (string)res["Data"].Single(t => (string)t["CategoryId"] == "cat-ring")["ImageUrl"]);
        }

        [Fact]
        public void IndexCategoryListCountsTheStoresStockByCategory()
        {
            string token = Store(out string customerId);
            Insert("TJ_WisdomStore_Category", "CategoryId,CategoryName,ParentId,ImageUrl,SortCode",
                "('idx-bangle','手镯','0','b.png',1),('idx-chain','项链','0','c.png',40),('idx-ear','耳饰','0','e.png',70)");
            // This store's own stock is 2+3 bangles and 4 chains. The 9 chains belong to another
            // store and must not be counted.
            Insert("TJ_WisdomStore_ProductStock", "ProductStockId,CustomerId,CategoryId,Nums",
                $"('s1','{customerId}','idx-bangle',2),('s2','{customerId}','idx-bangle',3),('s3','{customerId}','idx-chain',4),('s4','other-store','idx-chain',9)");

            var res = program.Post("AppData", "GetIndexCategoryList", token: token);

            // Data is a list of style groups; each StyleName is mapped to the category entries
            // inside its CategoryList.
            var styles = res["Data"].ToDictionary(t => (string)t["StyleName"], t => t["CategoryList"].Select(c => c["ResWinCategoryData"]).ToList());
            // The test expects the bangle (SortCode 1) under UpperLeft with 2+3=5 pieces and the
            // chain (SortCode 40) under UpperRight with only this store's 4. The ear category
            // (SortCode 70) has no stock, sits under Other and reports 0.
            Assert.Equal(5, (int)styles["UpperLeft"].Single(c => (string)c["CategoryId"] == "idx-bangle")["CategoryValue"]);
            Assert.Equal(4, (int)styles["UpperRight"].Single(c => (string)c["CategoryId"] == "idx-chain")["CategoryValue"]);
            Assert.Equal(0, (int)styles["Other"].Single(c => (string)c["CategoryId"] == "idx-ear")["CategoryValue"]);
        }

        [Fact]
        public void MallGenusModelListsTheGoldTypesWithTheStoresMainStoneStock()
        {
            string token = Store(out string customerId);
            // Two rows share the same classification and gold type but differ in MainStoneMark, 2
            // and 1. Only the 6 pieces on the mark-2 row are expected in the count, not the 50.
            Insert("TJ_WisdomStore_ProductStock", "ProductStockId,CustomerId,ClassificationId,GoldTypeId,PriceMechanismId,MainStoneMark,Nums",
                $"('g1','{customerId}','{Ids.AU999}','{Ids.Gold999}','',2,6),('g2','{customerId}','{Ids.AU999}','{Ids.Gold999}','',1,50)");

            var res = program.Post("AppData", "GetMallGenuModel", new { }, token: token);

            Assert.Equal("新品上新", (string)res["Data"]["GenusName"]);
            // The 足金999 entry must report 6, from the mark-2 row alone, and its gold-type id must
            // appear among SearchIds.
            var gold999 = res["Data"]["CategoryList"].Single(t => (string)t["CategoryName"] == "足金999");
            Assert.Equal(6, (int)gold999["CategoryValue"]);
            Assert.Contains(Ids.Gold999, res["Data"]["SearchIds"].Select(t => (string)t));
        }

        [Fact]
        public void GeneralCategoryListsGroupTheStoresMainStoneStockByCategoryAndStyle()
        {
            string token = Store(out string customerId);
            // Both rows share a category id. The first also has a style id and MainStoneMark 2;
            // the second has no style and mark 1. The expected counts are therefore 3, not 43.
            Insert("TJ_WisdomStore_ProductStock", "ProductStockId,CustomerId,CategoryId,CategoryItemId,MainStoneMark,Nums",
                $"('r1','{customerId}','00becac6-1526-4e55-86aa-056cc26cec6d','016e6c21-ae84-4bd2-89b2-f1424e218d47',2,3)," +
                $"('r2','{customerId}','00becac6-1526-4e55-86aa-056cc26cec6d','',1,40)");

            var all = program.Post("AppData", "GetGeneralCategoryList", new { }, token: token);
            var kinds = all["Data"].ToDictionary(t => (string)t["CategoryName"], t => t["CategoryData"]);
            // The reply groups entries by kind name; in both the 品类 group and the 款式 group, the
            // matching entry must count only the 3 pieces of the mark-2 row.
            Assert.Equal(3, (int)kinds["品类"].Single(t => (string)t["CategoryName"] == "戒指")["CategoryValue"]);
            Assert.Equal(3, (int)kinds["款式"].Single(t => (string)t["CategoryName"] == "清新排戒")["CategoryValue"]);

            // DataType 21 asks the V2 operation for a single group, which holds only the one style
            // entry.
            var styles = program.Post("AppData", "GetGeneralCategoryListV2", new { DataType = 21 }, token: token);
            Assert.Equal("清新排戒", (string)styles["Data"].Single()["CategoryData"].Single()["CategoryName"]);
        }

        [Fact]
        public void PriceAddListIsTheCommonAndTheStoresOwnAddOns()
        {
            string token = Store(out string customerId);
            // Four add-ons: a shared one (empty CustomerId), this store's own, another store's,
            // and a shared but disabled one (EnabledMark 0). Only the first two should come back.
            Insert("TJ_WisdomStore_CommonPriceAdd", "PriceAddId,PriceAddName,CustomerId,SortCode,EnabledMark",
                $"('pa-999','足金999','',1,1),('pa-own','本店工艺金','{customerId}',2,1),('pa-other','他店工艺金','other-store',3,1),('pa-off','停用','',4,0)");

            var res = program.Post("AppData", "GetPriceAddList", new { }, token: token);

            // The two ids are expected in SortCode order, 1 then 2, and RecordCount must match the
            // two rows returned.
            Assert.Equal(new[] { "pa-999", "pa-own" }, res["Data"].Select(t => (string)t["PriceAddId"]).ToArray());
            Assert.Equal(2, (int)res["RecordCount"]);
        }

        /// <summary>
        /// 成色、大类编号（与 TALBEREN.Application.ToolEntity 的常量相同）
        /// </summary>
        private static class Ids
        {
            /// <summary>
            /// Used as both ClassificationId and GoldTypeId of the seeded stock; Gold999 is also
            /// expected back among SearchIds.
            /// </summary>
            public const string AU999 = "9668d5bc-37a9-4a52-c9ab-d2fb3e78c654";
            public const string Gold999 = "fcad7007-7e00-49e4-1bad-318b4d27c0c4";
        }
    }
}
