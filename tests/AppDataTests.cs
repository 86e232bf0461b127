using Newtonsoft.Json.Linq;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The AppData service's operations (home-page categories and price add-ons), through the running program.
    /// The tests of a logged-in store are in AppDataTests.Store.cs.
    /// </summary>
    public partial class AppDataTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public AppDataTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void AnUnknownTokenIsRefusedAndAMissingOneOnlyWhereTheCodeAsksForIt()
        {
            var unknown = program.Post("AppData", "GetCategoryList", token: "no-such-token");
            Assert.Equal(1004, (int)unknown["Code"]);
            Assert.Equal("Token失效过期!", (string)unknown["Msg"]);

            var priceAdds = program.Post("AppData", "GetPriceAddList", new { });
            Assert.Equal(1, (int)priceAdds["Code"]);
            Assert.Equal("Token不存在!", (string)priceAdds["Msg"]);

            // GetGeneralCategoryList refuses only an auth error itself; the category helper answers nothing to a charging-cabinet app without a token
            var general = program.Post("AppData", "GetGeneralCategoryList", new { });
            Assert.Equal(0, (int)general["Code"]);
            Assert.Equal(JTokenType.Null, general["Data"].Type);
        }
    }
}
