/*
 * Tests the StoreCommon service on a store built by Store. Store writes ERP gold prices, price
 * mechanisms and common price add-ons with raw SQL through Put, logs in, and then adds that
 * store's own price and shop-search rows. Each test then posts operations with the returned token
 * and checks the reply fields or counts table rows with Count. Most tests pass their own login
 * name, so their store rows use different keys, while the shared ERP rows are replaced in place
 * each time Store runs.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The StoreCommon service's operations (gold prices, price mechanisms, sale rates, account and tools), through the running program.
    /// </summary>
    public class StoreCommonTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Role ids that the pricing-mode test seeds as TJ_WisdomStore_CustomerRole rows;
        /// GoldWeightRoleId is also used to filter the detail rows it counts afterwards.
        /// </summary>
        private const string GoldWeightRoleId = "0D774DB0-B389-44D5-9CFB-B0F05377379F";
        private const string PricingModeRoleId = "C47F3272-4FB9-46D9-9FF9-7D96ABDAB321";

        private readonly RunningProgram program;

        public StoreCommonTests(RunningProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Creates the table if it is missing, with the first listed column as TEXT PRIMARY KEY and
        /// the rest untyped. For example, "GoldName,Title,Price,UpTime" gives "GoldName TEXT
        /// PRIMARY KEY, Title, Price, UpTime". INSERT OR REPLACE lets Store run again for every
        /// test without duplicate-key failures. values is raw SQL, one or more parenthesised
        /// tuples.
        /// </summary>
        private void Put(string table, string columns, string values)
        {
            program.Sql($"CREATE TABLE IF NOT EXISTS {table} ({columns.Split(',')[0]} TEXT PRIMARY KEY, {string.Join(", ", columns.Split(',').Skip(1))})");
            program.Sql($"INSERT OR REPLACE INTO {table} ({columns}) VALUES {values}");
        }

        /// <summary>
        /// Rows of a table that match a condition (counted by a no-op update).
        /// </summary>
        private int Count(string table, string where)
        {
            // Sets rowid to itself, so no data changes; the method relies on Sql returning the
            // number of rows the statement matched. The where text is spliced in as it stands.
            return program.Sql($"UPDATE {table} SET rowid = rowid WHERE {where}");
        }

        /// <summary>
        /// The ERP's gold prices and price mechanisms, the common price add-ons and a logged-in store with its own settings.
        /// </summary>
        private string Store(out string customerId, string loginName = "store001")
        {
            // Base prices that later asserts use: BaseAU 500.5, BasePT 300, BaseAG 6.2.
            Put("ERP_GoldPrice", "GoldName,Title,Price,UpTime",
                "('BaseAU','足金料价',500.5,'2024-06-01 09:00:00'),('BasePT','铂金料价',300.0,'2024-06-01 09:00:00'),('BaseAG','银料价',6.2,'2024-06-01 09:00:00')");
            // Four rows under three mechanism ids. PM-GOLD has two items (BaseAU, then BaseAG by
            // SortCode), PM-PT has one, and PM-RE has one item with CategoryId 2.
            Put("ERP_PriceMechanism", "PriceMechanismFeeId,PriceMechanismId,PriceMechanismName,GoldTypeFeeId,GoldTypeFeeName,GoldTypeId,GoldTypeName,CategoryId,SortCode",
                "('pm1','PM-GOLD','足金克价','BaseAU','足金金价','gt-999','足金999',1,1),('pm2','PM-GOLD','足金克价','BaseAG','白银金价','gt-ag','白银',1,2)," +
                "('pm3','PM-PT','铂金克价','BasePT','铂金金价','gt-pt','铂金950',1,3),('pm4','PM-RE','回收','BaseAU','回收足金','gt-999','足金999',2,4)");
            // Links each price add-on to the base gold name its price starts from: pa-au and pa-re
            // to BaseAU, pa-pt to BasePT.
            Put("TJ_WisdomStore_ProductPriceRelation", "ProductPriceRelationId,PriceAddId,ParameterA,EnabledMark",
                "('r1','pa-au','BaseAU',1),('r2','pa-pt','BasePT',1),('r3','pa-re','BaseAU',1)");
            // pa-au and pa-pt belong to category 3 with GoldPriceUnitA 10 and 20; pa-re belongs to
            // category 4 with 15. The retail gold price 510.5 is 500.5 + 10, and the reclaim price
            // 485.5 is 500.5 − 15.
            Put("TJ_WisdomStore_CommonPriceAdd", "PriceAddId,PriceAddName,SortCode,CategoryId,DefaultModel,DefaultCateogry,GoldPriceCategory,GoldPriceUnitA,EnabledMark",
                "('pa-au','足金',1,3,1,1,1,10,1),('pa-pt','铂金',2,3,1,1,1,20,1),('pa-re','回收足金',1,4,1,1,1,15,1)");
            // The login comes after the ERP rows and before the store's own rows, because those
            // rows need its CustomerId.
            JObject login = program.LogIn(loginName);
            customerId = (string)login["CustomerId"];
            // The store's own setting for pa-pt, with GoldPriceUnitB 333, keyed by login name so
            // each store gets a distinct id. The platinum retail price is then expected as 333
            // rather than 300 + 20.
            Put("TJ_WisdomStore_ClientAddPrice", "ClientAddPriceId,CustomerId,PriceAddId,PriceAddName,CategoryId,AddPriceCategory,GoldPriceCategory,GoldPriceUnitB,SortCode",
                $"('cap-{loginName}','{customerId}','pa-pt','铂金',3,1,2,333,2)");
            // Picks which add-ons the store shows: pa-au and pa-pt under category 3, pa-re under
            // category 4.
            Put("TJ_WisdomStore_ClientShopSearch", "ShopSearchId,CustomerId,PriceAddId,CategoryId,GoldPriceMark,PriceAddMark",
                $"('ss1-{loginName}','{customerId}','pa-au',3,1,1),('ss2-{loginName}','{customerId}','pa-pt',3,1,1),('ss3-{loginName}','{customerId}','pa-re',4,1,1)");
            return (string)login["Token"];
        }

        [Fact]
        public void GoldPricesAreTheErpsAndAMissingTokenIsRefused()
        {
            string token = Store(out _);

            var prices = program.Post("StoreCommon", "GetGoldPrice", new { }, token: token);
            Assert.Equal(500.5, (double)prices["Data"].Single(t => (string)t["GoldName"] == "BaseAU")["Price"]);

            var basePrices = program.Post("StoreCommon", "GetBaseGoldPrice", new { }, token: token);
            var au = basePrices["Data"].Single(t => (string)t["GoldName"] == "BaseAU");
            Assert.Equal(500.5, (double)au["Price"]);
            // GetBaseGoldPrice adds a SortCode; BaseAU is expected first.
            Assert.Equal(1, (int)au["SortCode"]);

            // The same operation without a token is refused with the missing-token message, not
            // answered.
            var none = program.Post("StoreCommon", "GetGoldPrice", new { });
            Assert.Equal("Token不存在!", (string)none["Msg"]);
        }

        [Fact]
        public void PriceListsAddTheStoresSettingsToTheGoldPrices()
        {
            string token = Store(out _, "pricestore");

            // CategoryId 3 selects the retail add-ons; the list is keyed by GoldName, which here
            // carries the add-on names.
            var retail = program.Post("StoreCommon", "GetGoldPriceList", new { CategoryId = 3 }, token: token);
            var list = retail["Data"].ToDictionary(t => (string)t["GoldName"], t => (double)t["Price"]);
            Assert.Equal(510.5, list["足金"]);
            Assert.Equal(333, list["铂金"]);

            // Category 4 holds only pa-re, so the list has one entry: 500.5 − 15 = 485.5.
            var reclaim = program.Post("StoreCommon", "GetReclaimGoldPriceList", new { CategoryId = 4 }, token: token);
            Assert.Equal(485.5, (double)reclaim["Data"].Single()["Price"]);

            var both = program.Post("StoreCommon", "GetRetailGoldPriceModel", new { }, token: token);
            // The combined model holds the retail list first and the reclaim list second, and the
            // second carries the same 485.5.
            Assert.Equal(new[] { "零售金价", "回收服务" }, both["Data"].Select(t => (string)t["Title"]).ToArray());
            Assert.Equal(485.5, (double)both["Data"][1]["List"].Single()["Price"]);
        }

        [Fact]
        public void ClassificationsComeFromTheErpWithTheirImages()
        {
            string token = Store(out _);
            // The rows are inserted in reverse SortCode order, so the expected order shows the
            // service sorting by SortCode.
            Put("ERP_Classification", "ClassificationId,ClassificationName,SortCode", "('cl-2','K金',2),('cl-1','足金',1)");

            var res = program.Post("StoreCommon", "ClassificationData", new { }, token: token);

            Assert.Equal(new[] { "足金", "K金" }, res["Data"]["ClassificationList"].Select(t => (string)t["ClassificationName"]).ToArray());
            // The image address ends in the classification id with a .png suffix.
            Assert.Contains("/cl-1.png", (string)res["Data"]["ClassificationList"][0]["ImageUrl"]);
        }

        [Fact]
        public void PriceMechanismsListAndDetailCarryTheBaseGoldPrice()
        {
            string token = Store(out _);

            var set = program.Post("StoreCommon", "GetPriceMechanismSetList", new { }, token: token);
            // Four mechanism rows come back as three entries, one per PriceMechanismId.
            Assert.Equal(new[] { "PM-GOLD", "PM-PT", "PM-RE" }, set["Data"].Select(t => (string)t["PriceMechanismId"]).ToArray());

            var detail = program.Post("StoreCommon", "GetPriceMechanism", new { PriceMechanismId = "PM-GOLD" }, token: token);
            Assert.Equal(new[] { "BaseAU", "BaseAG" }, detail["Data"].Select(t => (string)t["GoldTypeFeeId"]).ToArray());
            // The second item of PM-GOLD is BaseAG, so its BaseGoldPrice is the ERP silver price
            // of 6.2, read as a decimal.
            Assert.Equal(6.2m, (decimal)detail["Data"][1]["BaseGoldPrice"]);
        }

        [Fact]
        public void SaleRatesEditedAreReadBackChanged()
        {
            string token = Store(out _, "ratestore");

            // With StatusMark 1 and no edits yet, each PM-GOLD item reports its ERP base price and
            // a UnitGoldPrice of 0. Leaving StatusMark out is refused with the message checked
            // next.
            var defaults = program.Post("StoreCommon", "GetSaleRateModelList", new { PriceMechanismId = "PM-GOLD", StatusMark = 1 }, token: token);
            Assert.Equal(new[] { 500.5, 6.2 }, defaults["Data"].Select(t => (double)t["BaseGoldPrice"]).ToArray());
            Assert.All(defaults["Data"], t => Assert.Equal(0, (double)t["UnitGoldPrice"]));
            Assert.Equal("加价模式不能为空！", (string)program.Post("StoreCommon", "GetSaleRateModelList", new { PriceMechanismId = "PM-GOLD" }, token: token)["Msg"]);

            // Saves one rate for BaseAU with UnitGoldPrice 12.5 and one fee bracket from 0 to 5
            // with a fee of 30. The reply is checked by the success message, and the values are
            // read back by SaleRateId.
            var edit = program.Post("StoreCommon", "SaleRateEdit", new
            {
                SaleRateModelList = new[]
                {
                    new { SaleRateId = "sr-au", GoldTypeFeeId = "BaseAU", SaleRateType = 2, UnitGoldPriceMode = 1, UnitGoldPrice = 12.5, UnitRate = 1.2,
                          UnitAddFeeList = new[] { new { ProcessFeeName = "小件", ProcessFeeStart = 0.0, ProcessFeeEnd = 5.0, ProcessFee = 30.0, DeleteMark = 0 } } }
                }
            }, token: token);
            Assert.Equal("修改成功！", (string)edit["Msg"]);

            var model = program.Post("StoreCommon", "GetMailSaleRateModel", new { SaleRateId = "sr-au" }, token: token);
            Assert.Equal(12.5, (double)model["Data"]["UnitGoldPrice"]);
            // The read-back model still takes BaseGoldPrice from the ERP (500.5) next to the
            // edited unit price.
            Assert.Equal(500.5, (double)model["Data"]["BaseGoldPrice"]);
            Assert.Equal("小件", (string)model["Data"]["UnitAddFeeList"].Single()["ProcessFeeName"]);

            // Saving the same SaleRateId again, without a fee list, replaces the unit price, so
            // the list shows 18.0 for sr-au.
            program.Post("StoreCommon", "SaleRateEdit", new { SaleRateModelList = new[] { new { SaleRateId = "sr-au", GoldTypeFeeId = "BaseAU", SaleRateType = 2, UnitGoldPriceMode = 1, UnitGoldPrice = 18.0 } } }, token: token);
            var list = program.Post("StoreCommon", "GetSaleRateModelList", new { PriceMechanismId = "PM-GOLD", StatusMark = 1 }, token: token);
            Assert.Equal(18.0, (double)list["Data"].Single(t => (string)t["SaleRateId"] == "sr-au")["UnitGoldPrice"]);

            // A rate row without GoldTypeFeeId, with SaleRateType 1, is refused with this message.
            Assert.Equal("价格体系类型不能为空！", (string)program.Post("StoreCommon", "SaleRateEdit", new { SaleRateModelList = new[] { new { SaleRateId = "x", SaleRateType = 1, UnitGoldPriceMode = 1 } } }, token: token)["Msg"]);
        }

        [Fact]
        public void SilverPriceInTheProgramsOwnTableReadsBackInDoublePrecision()
        {
            string token = Store(out _, "silverstore");
            // 金价表由程序按实体建（价格列 double），不是测试建的无类型列
            program.Sql("DROP TABLE ERP_GoldPrice");
            // This call makes the program create ERP_GoldPrice again, so the INSERT below has a
            // table to write to.
            program.Post("StoreCommon", "GetPriceMechanism", new { PriceMechanismId = "PM-GOLD" }, token: token);
            program.Sql("INSERT INTO ERP_GoldPrice (GoldName, Title, Price) VALUES ('BaseAU', '足金料价', 500.5), ('BaseAG', '银料价', 7.35)");

            var detail = program.Post("StoreCommon", "GetPriceMechanism", new { PriceMechanismId = "PM-GOLD" }, token: token);
            // Read as a decimal, the mechanism detail gives back exactly 7.35.
            Assert.Equal(7.35m, (decimal)detail["Data"][1]["BaseGoldPrice"]);
            var rates = program.Post("StoreCommon", "GetSaleRateModelList", new { PriceMechanismId = "PM-GOLD", StatusMark = 1 }, token: token);
            // The sale-rate list gives the same price rounded to one decimal: 7.35 becomes 7.4.
            Assert.Equal(7.4, (double)rates["Data"][1]["BaseGoldPrice"]);
        }

        [Fact]
        public void FixedMailSaleRatesAreTheReclaimItemsAtTheirGoldPrice()
        {
            string token = Store(out _);

            // Only the PM-RE item (CategoryId 2) is expected, priced at the BaseAU 500.5 without
            // the reclaim add-on's 15.
            var res = program.Post("StoreCommon", "GetFixedMailSaleRateList", new { }, token: token);

            var item = res["Data"].Single();
            Assert.Equal("回收足金", (string)item["GoldTypeFeeName"]);
            Assert.Equal(500.5, (double)item["UnitGoldPrice"]);
        }

        [Fact]
        public void PricingModeAndGoldWeightDisplayFollowTheStoresRoleRows()
        {
            string token = Store(out string customerId, "modestore");
            // Both role rows are active (StatusMark 1) and keyed by the role-id constants.
            Put("TJ_WisdomStore_CustomerRole", "CustomerRoleId,ChannelId,StatusMark", $"('{PricingModeRoleId}','ShopBaseGoldPrice',1),('{GoldWeightRoleId}','PFPlusShowGoldWeight',1)");

            // The mode starts at 1, and after EditShopBaseGoldPrice with StatusMark 2 it reads
            // back as 2.
            Assert.Equal(1, (int)program.Post("StoreCommon", "ShopBaseGoldPrice", token: token)["Data"]);
            Assert.Equal("修改成功！", (string)program.Post("StoreCommon", "EditShopBaseGoldPrice", new { StatusMark = 2 }, token: token)["Msg"]);
            Assert.Equal(2, (int)program.Post("StoreCommon", "ShopBaseGoldPrice", token: token)["Data"]);

            Assert.Equal("金重显示设置成功！", (string)program.Post("StoreCommon", "SetPFPlusShowGoldWeightMark", new { PFPlusShowGoldWeightMark = 1 }, token: token)["Msg"]);
            // Turning the mark on leaves one CustomerRoleDetail row for this store and role with
            // ExamineStatus 2; turning it off leaves one with ExamineStatus 0.
            Assert.Equal(1, Count("TJ_WisdomStore_CustomerRoleDetail", $"StoreCustomerId = '{customerId}' AND CustomerRoleId = '{GoldWeightRoleId}' AND ExamineStatus = 2"));
            program.Post("StoreCommon", "SetPFPlusShowGoldWeightMark", new { PFPlusShowGoldWeightMark = 0 }, token: token);
            Assert.Equal(1, Count("TJ_WisdomStore_CustomerRoleDetail", $"StoreCustomerId = '{customerId}' AND CustomerRoleId = '{GoldWeightRoleId}' AND ExamineStatus = 0"));
        }

        [Fact]
        public void StoreAccountPLUSInfoGivesTheStoresAccountAlsoFromTheCache()
        {
            string token = Store(out string customerId, "plusstore");
            // Runs twice, so both a first read and a repeated read for the same EnCode are
            // checked. The expected Encode is "CE" followed by the login name, as with CEstore001
            // for store001.
            for (int i = 0; i < 2; i++)
            {
                var store = program.Post("StoreCommon", "GetStoreAccountPLUSInfo", new { EnCode = "CEplusstore" }, token: token);
                Assert.Equal(customerId, (string)store["Data"]["CustomerId"]);
                Assert.Equal("CEplusstore", (string)store["Data"]["Encode"]);
            }
        }

        [Fact]
        public void AccountInfoComesFromTheErpAccount()
        {
            string token = Store(out string customerId);

            var plus = program.Post("StoreCommon", "GetAccountPLUSInfo", new { }, token: token);
            Assert.Equal(customerId, (string)plus["Data"]["CustomerId"]);
            Assert.Equal("CEstore001", (string)plus["Data"]["Encode"]);

            // A null body is refused with the data-error message; a body with an EnCode gets Code
            // 0.
            Assert.Equal("数据获取出错！", (string)program.Post("StoreCommon", "GetStoreAccountPLUSInfo", JValue.CreateNull(), token: token)["Msg"]);
            var store = program.Post("StoreCommon", "GetStoreAccountPLUSInfo", new { EnCode = "CEstore001" }, token: token);
            Assert.Equal(0, (int)store["Code"]);
            Assert.Equal("获取成功", (string)store["Msg"]);
        }

        [Fact]
        public void MiniProgramCodeNeedsTheStoresMiniProgram()
        {
            string token = Store(out string customerId, "ministore");

            // With no TJ_WeChat_APPMain row for the store, the call is answered with the
            // pending-application message.
            Assert.Equal("小程序正在加急申请中，请等待...", (string)program.Post("StoreCommon", "GetMiniProCodeUrl", new { Url = "pages/index" }, token: token)["Msg"]);

            // An enabled app row for this customer (Enable 1) lets the same call return Code 0 and
            // a non-empty Data.
            Put("TJ_WeChat_APPMain", "APPMainId,CustomerId,AppId,AppSecret,Source,Enable", $"('app-mini','{customerId}','wx-mini','secret',1,1)");
            var code = program.Post("StoreCommon", "GetMiniProCodeUrl", new { Url = "pages/index" }, token: token);
            Assert.Equal(0, (int)code["Code"]);
            Assert.False(string.IsNullOrEmpty((string)code["Data"]));
        }

        [Fact]
        public void PushedMessagesGoToTheQueue()
        {
            string token = Store(out _);

            // A null body gets the empty-request message; a filled one gets the push-success
            // message.
            Assert.Equal("请求对象为空", (string)program.Post("StoreCommon", "PushAppMsg", JValue.CreateNull(), token: token)["Msg"]);
            Assert.Equal("推送成功", (string)program.Post("StoreCommon", "PushAppMsg", new { ToId = "C-x", MsgTitle = "到店提醒", MsgContent = "有客户到店" }, token: token)["Msg"]);

            // The message can reach TJ_WisdomStore_MqMessage after the reply, so the loop polls up
            // to 50 times, 100 ms apart (about 5 s). Errors while counting, such as the table not
            // existing yet, are ignored until the next try.
            int queued = 0;
            for (int i = 0; i < 50 && queued == 0; i++)
            {
                Thread.Sleep(100);
                try
                {
                    queued = Count("TJ_WisdomStore_MqMessage", "Message LIKE '%有客户到店%'");
                }
                catch (Exception)
                {
                }
            }
            Assert.Equal(1, queued);
        }

        [Fact]
        public void RegistrationChecksItsFieldsAndTheSmsCode()
        {
            string token = Store(out _);
            // The verification part of the request; it is reused by the calls below.
            var check = new { VerifyType = "Reg", Code = "123456" };

            // Each call fills in one more part, so each reaches a later check: first the missing
            // verification object, then passwords that differ, and then an SMS code with no match,
            // which is answered as expired.
            Assert.Equal("验证参数为空", (string)program.Post("StoreCommon", "RegisterAccountRegV2", new { Mobile = "13900001111" }, token: token)["Msg"]);
            Assert.Equal("密码和确认密码不一致！", (string)program.Post("StoreCommon", "RegisterAccountRegV2",
                new { Mobile = "13900001111", LoginPassword = "a1", PasswordTwo = "a2", ReqCheckMobileEntity = check }, token: token)["Msg"]);
            Assert.Equal("验证码已过期", (string)program.Post("StoreCommon", "RegisterAccountRegV2",
                new { Mobile = "13900001111", LoginPassword = "a1", PasswordTwo = "a1", UserName = "李四", ShopBrandName = "金店", Province = "浙江", ReqCheckMobileEntity = check }, token: token)["Msg"]);
        }

        [Fact]
        public void RevisedAddressSplitsTheText()
        {
            string token = Store(out _);

            // The text is name, mobile and full address separated by spaces.
            var res = program.Post("StoreCommon", "GetRevisedAddress", new { Text = "张三 13800001234 浙江省杭州市西湖区文三路街道文三路100号" }, token: token);

            Assert.Equal("张三", (string)res["Data"]["AcceptName"]);
            Assert.Equal("13800001234", (string)res["Data"]["AcceptMobile"]);
            // The province and city come back without their administrative suffix, the county
            // keeps it, and the street-level part before the house address is dropped.
            Assert.Equal("浙江", (string)res["Data"]["AcceptProvince"]);
            Assert.Equal("杭州", (string)res["Data"]["AcceptCity"]);
            Assert.Equal("西湖区", (string)res["Data"]["AcceptCounty"]);
            Assert.Equal("文三路100号", (string)res["Data"]["AcceptAddress"]);
            // An empty Text is refused with a message instead of being parsed.
            Assert.Equal("文本不能为空", (string)program.Post("StoreCommon", "GetRevisedAddress", new { Text = "" }, token: token)["Msg"]);
        }
    }
}
