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
        private const string Service = "StoreDataV2";

        private readonly RunningProgram program;

        public StoreDataV2Tests(RunningProgram program)
        {
            this.program = program;
            program.SeedPriceSystem();
        }

        private JObject Call(JObject login, string operation, object data = null)
        {
            return program.Post(Service, operation, data ?? new { }, token: (string)login["Token"]);
        }

        private static JToken Custom(JObject saves)
        {
            return saves["Data"]["AddPriceSave"].First(t => (string)t["Title"] == "自定义价格体系")["AddPriceSaveList"];
        }

        [Fact]
        public void PriceSystemIsGeneratedRenamedEnabledRestoredAndDeleted()
        {
            var login = program.LogIn("v2-price");

            string id = (string)Call(login, "GenerateAddPrice", new { SaveName = "我的体系" })["Data"];
            var saves = Call(login, "GetAddPriceSave");
            Assert.Equal(PriceSystem.SystemSaveId, (string)saves["Data"]["AddPriceSaveId"]);
            Assert.Equal(("我的体系", true), ((string)Custom(saves).Single()["SaveName"], (bool)Custom(saves).Single()["IsCompleteSetup"]));

            Assert.True((bool)Call(login, "UpdateSaveName", new { AddPriceSaveId = id, SaveName = "门店体系" })["Data"]);
            Assert.True((bool)Call(login, "EnableMode", new { AddPriceSaveId = id })["Data"]);
            saves = Call(login, "GetAddPriceSave");
            Assert.Equal(id, (string)saves["Data"]["AddPriceSaveId"]);
            Assert.Equal("门店体系", (string)Custom(saves).Single()["SaveName"]);

            program.Sql($"update TalberenZJ_ClientV2AddPriceGolds set GoldPriceUnitA = 99 where ClientAddPriceId in (select ClientAddPriceId from TalberenZJ_ClientV2AddPriceMain where AddPriceSaveId = '{id}')");
            Assert.Equal(99, (double)Call(login, "GetAll")["Data"].Single()["GoldPriceUnitA"]);
            Assert.Equal(id, (string)Call(login, "RestoreDefault", new { AddPriceSaveId = id })["Data"]);
            Assert.Equal(20, (double)Call(login, "GetAll")["Data"].Single()["GoldPriceUnitA"]);

            Assert.Equal("当前模式正在使用，禁止删除！", (string)Call(login, "DeleteAddPriceSave", new { AddPriceSaveId = id })["Msg"]);
            Call(login, "EnableMode", new { AddPriceSaveId = PriceSystem.SystemSaveId });
            Assert.True((bool)Call(login, "DeleteAddPriceSave", new { AddPriceSaveId = id })["Data"]);
            Assert.Empty(Custom(Call(login, "GetAddPriceSave")));
        }

        [Fact]
        public void PriceSystemChecksNamesCountAndSystemSaves()
        {
            var login = program.LogIn("v2-price-rules");
            Assert.Equal("名称不能为空！", (string)Call(login, "GenerateAddPrice", new { SaveName = "" })["Msg"]);
            Assert.Equal("名称重复！", (string)Call(login, "GenerateAddPrice", new { SaveName = "系统推荐" })["Msg"]);
            Assert.Equal("名称过长！", (string)Call(login, "GenerateAddPrice", new { SaveName = new string('金', 51) })["Msg"]);
            foreach (var name in new[] { "一", "二", "三" })
            {
                Assert.Equal(0, (int)Call(login, "GenerateAddPrice", new { SaveName = name })["Code"]);
            }
            Assert.Equal("自定义价格体系最多为三个！", (string)Call(login, "GenerateAddPrice", new { SaveName = "四" })["Msg"]);

            Assert.Equal("系统模式，禁止修改！", (string)Call(login, "UpdateSaveName", new { AddPriceSaveId = PriceSystem.SystemSaveId, SaveName = "改名" })["Msg"]);
            Assert.Equal("系统模式，禁止删除！", (string)Call(login, "DeleteAddPriceSave", new { AddPriceSaveId = PriceSystem.SystemSaveId })["Msg"]);
            Assert.Equal("系统模式，禁止恢复默认！", (string)Call(login, "RestoreDefault", new { AddPriceSaveId = PriceSystem.SystemSaveId })["Msg"]);

            string id = (string)Custom(Call(login, "GetAddPriceSave")).First()["AddPriceSaveId"];
            program.Sql($"update TalberenZJ_ClientV2AddPriceGolds set GoldPriceUnitA = null where ClientAddPriceId in (select ClientAddPriceId from TalberenZJ_ClientV2AddPriceMain where AddPriceSaveId = '{id}')");
            Assert.Equal("价格体系未设置完整，禁止启用！", (string)Call(login, "EnableMode", new { AddPriceSaveId = id })["Msg"]);
        }

        [Fact]
        public void GoldPricesAreSetAndReadInRealTime()
        {
            var login = program.LogIn("v2-gold");
            var global = Call(login, "GetGlobalGoldPrice")["Data"].Single(t => (string)t["GoldName"] == "BaseAU");
            Assert.Equal(PriceSystem.BaseGoldPrice, (double)global["Price"]);
            Assert.Equal(520, (double)Call(login, "GetRealTimeGoldPrice")["Data"][0]["Datas"].Single()["GoldPrice"]);

            string id = (string)Call(login, "GenerateAddPrice", new { SaveName = "金价体系" })["Data"];
            Call(login, "EnableMode", new { AddPriceSaveId = id });
            Assert.True((bool)Call(login, "UpdateGlobalGoldPrice", new { AddPriceSaveId = id, ClientGlobalPrices = new[] { new { GoldName = "BaseAU", GoldPriceCategory = 1, GoldPriceUnitA = 30 } } })["Data"]);

            Assert.Equal(530, (double)Call(login, "GetRealTimeGoldPrice")["Data"][0]["Datas"].Single()["GoldPrice"]);
            Assert.Equal(530, (double)Call(login, "GetAllRealTimeGoldPrice")["Data"][0]["Datas"].Single()["GoldPrice"]);
        }
    }
}
