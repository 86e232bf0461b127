/*
 * Seeds the price data that products are priced by: SeedPriceSystem creates each table it needs if
 * absent and adds one row chaining a system price save to its price add-on, gold type, per-gram
 * rule and the BaseAU gold price. SeedProduct then adds a product that points at that add-on and
 * gold type, so SeedPriceSystem belongs before any pricing call. Every price-system insert is
 * INSERT OR IGNORE, so repeated seeding keeps the rows already there, edited values included.
 */
using System;

namespace TALBEREN.Application.ToolWcfService.Tests.Support
{
    /// <summary>
    /// Seeds the platform's price data: one system price system (足金, 折金模式: 金价加 20/g), its gold type (足金999 on BaseAU) and
    /// the ERP base gold price, and the price add-on's base gold name (BaseAU). A product with PriceAddId/GoldTypeId below is priced by it.
    /// </summary>
    public static class PriceSystem
    {
        /// <summary>
        /// Shared key: the add-on row, its gold-type row, the save's main row, the product relation
        /// and every seeded product all carry this id.
        /// </summary>
        public const string PriceAddId = "317be886-9185-4d69-91f2-eb27de00bd44";
        public const string GoldTypeId = "gt-999";
        public const string SystemSaveId = "sys-save-1";
        /// <summary>
        /// Written into ERP_GoldPrice under BaseAU, the base name that the gold type and the
        /// product relation both point to.
        /// </summary>
        public const double BaseGoldPrice = 500;

        public static void SeedPriceSystem(this RunningProgram program)
        {
            program.Sql("CREATE TABLE IF NOT EXISTS TalberenZJ_CommonV2PriceAdd (BuyCategoryId TEXT PRIMARY KEY, BuyCategoryName TEXT, CategoryId INTEGER, SortCode INTEGER, GoldTypeIdMark INTEGER, EnabledMark INTEGER)");
            // GoldTypeIdMark 1 on the add-on goes with pricing per gold type, which the row at 107
            // supplies.
            program.Sql($"INSERT OR IGNORE INTO TalberenZJ_CommonV2PriceAdd (BuyCategoryId, BuyCategoryName, CategoryId, SortCode, GoldTypeIdMark, EnabledMark) VALUES ('{PriceAddId}', '足金', 1, 1, 1, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TalberenZJ_CommonV2GoldTypePriceAdd (GoldTypePriceAddId TEXT PRIMARY KEY, PriceAddId TEXT, GoldTypeId TEXT, GoldTypeName TEXT, GoldTypePriceBase TEXT, SortCode INTEGER)");
            program.Sql($"INSERT OR IGNORE INTO TalberenZJ_CommonV2GoldTypePriceAdd (GoldTypePriceAddId, PriceAddId, GoldTypeId, GoldTypeName, GoldTypePriceBase, SortCode) VALUES ('gtpa-1', '{PriceAddId}', '{GoldTypeId}', '足金999', 'BaseAU', 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TalberenZJ_ClientV2AddPriceSave (AddPriceSaveId TEXT PRIMARY KEY, CustomerId TEXT, SaveName TEXT, SystemMark INTEGER, SortCode INTEGER, ReferenceId TEXT)");
            // CustomerId and ReferenceId are left out, so they stay NULL; SystemMark 1 marks this
            // save as the system one.
            program.Sql($"INSERT OR IGNORE INTO TalberenZJ_ClientV2AddPriceSave (AddPriceSaveId, SaveName, SystemMark, SortCode) VALUES ('{SystemSaveId}', '系统推荐', 1, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TalberenZJ_ClientV2AddPriceMain (ClientAddPriceId TEXT PRIMARY KEY, AddPriceSaveId TEXT, PriceAddId TEXT, SortCode INTEGER)");
            // Links the system save to the add-on; the gold rule at 113 hangs off this row's id
            // sys-main-1.
            program.Sql($"INSERT OR IGNORE INTO TalberenZJ_ClientV2AddPriceMain (ClientAddPriceId, AddPriceSaveId, PriceAddId, SortCode) VALUES ('sys-main-1', '{SystemSaveId}', '{PriceAddId}', 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TalberenZJ_ClientV2AddPriceGolds (ClientAddPriceGoldId TEXT PRIMARY KEY, ClientAddPriceId TEXT, GoldTypeId TEXT, GoldPriceCategory INTEGER, GoldPriceUnitA REAL, GoldPriceUnitB REAL, PriceAddMode INTEGER, FeeCategoryMode INTEGER, PriceNameMark INTEGER, GroupGoldWeight REAL)");
            // GoldPriceUnitA 20 is the per-gram add on the gold price named in the class summary;
            // GoldPriceUnitB is left out and stays NULL.
            program.Sql($"INSERT OR IGNORE INTO TalberenZJ_ClientV2AddPriceGolds (ClientAddPriceGoldId, ClientAddPriceId, GoldTypeId, GoldPriceCategory, GoldPriceUnitA, PriceAddMode, FeeCategoryMode, PriceNameMark, GroupGoldWeight) VALUES ('sys-gold-1', 'sys-main-1', '{GoldTypeId}', 1, 20, 1, 1, 1, 0)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ProductPriceRelation (ProductPriceRelationId TEXT PRIMARY KEY, PriceAddId TEXT, GoldTypeId TEXT, ParameterA TEXT, EnabledMark INTEGER)");
            program.Sql($"INSERT OR IGNORE INTO TJ_WisdomStore_ProductPriceRelation (ProductPriceRelationId, PriceAddId, GoldTypeId, ParameterA, EnabledMark) VALUES ('ppr-1', '{PriceAddId}', '{GoldTypeId}', 'BaseAU', 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS ERP_GoldPrice (GoldName TEXT PRIMARY KEY, Title TEXT, Price REAL, UpTime TEXT)");
            // UpTime is the local time of the first seeding only, since a later call ignores the
            // existing row.
            program.Sql($"INSERT OR IGNORE INTO ERP_GoldPrice (GoldName, Title, Price, UpTime) VALUES ('BaseAU', '黄金', {BaseGoldPrice}, '{DateTime.Now:yyyy-MM-dd HH:mm:ss}')");
        }

        /// <summary>
        /// Puts in a 足金 product of 10 g priced by gold price (工费 10/g), under the seeded price system.
        /// </summary>
        public static void SeedProduct(this RunningProgram program, string productId, string customerId, string title, int sortCode, string goodsNo = null, string categoryId = "cat-gold")
        {
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_Product (ProductId TEXT PRIMARY KEY, CustomerId TEXT, GoodsNo TEXT, Title TEXT, CoverPicture TEXT, SortCode INTEGER, PriceAddId TEXT, GoldTypeId TEXT, CategoryId TEXT, CategoryItemId TEXT, ClassificationId TEXT, GoldTypeName TEXT, TagsStr TEXT, ProductIntId INTEGER, SellPrice REAL, SellPriceType INTEGER, MinGoldWeight REAL, MaxGoldWeight REAL, SaleFeePrice REAL, SaleFeePriceUnit INTEGER, SaleOtherFeePriceUnit INTEGER, EnabledMark INTEGER)");
            // Unlike the price system this is a plain INSERT, so a repeated productId breaks the
            // primary key. A null goodsNo falls back to productId, and ProductIntId reuses
            // sortCode. Min and max gold weight are both 10, giving the fixed 10 g, and
            // SaleFeePrice 10 is the 10/g fee.
            program.Sql($"INSERT INTO TJ_WisdomStore_Product (ProductId, CustomerId, GoodsNo, Title, CoverPicture, SortCode, PriceAddId, GoldTypeId, CategoryId, CategoryItemId, ClassificationId, GoldTypeName, TagsStr, ProductIntId, SellPrice, SellPriceType, MinGoldWeight, MaxGoldWeight, SaleFeePrice, SaleFeePriceUnit, SaleOtherFeePriceUnit, EnabledMark) "
                + $"VALUES ('{productId}', '{customerId}', '{goodsNo ?? productId}', '{title}', '/img/{productId}.jpg', {sortCode}, '{PriceAddId}', '{GoldTypeId}', '{categoryId}', 'ci-bangle', 'cls-1', '足金999', '足金', {sortCode}, 0, 1, 10, 10, 10, 1, 1, 1)");
        }
    }
}
