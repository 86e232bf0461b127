using Newtonsoft.Json.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The Account service's operations, through the running program.
    /// </summary>
    public class AccountTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public AccountTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void CustomerLoginGivesATokenThatAnotherServiceAccepts()
        {
            JObject login = program.LogIn("acc-login");
            Assert.Equal("S-acc-login", (string)login["UserId"]);
            Assert.Equal("C-acc-login", (string)login["CustomerId"]);
            Assert.Equal("M-acc-login", (string)login["Machine"]["MachineCode"]);

            var machine = program.Post("Machine", "GetCustomerMachine", token: (string)login["Token"]);
            Assert.Equal(0, (int)machine["Code"]);
            Assert.Equal("MID-acc-login", (string)machine["Data"]["MachineId"]);
        }
    }
}
