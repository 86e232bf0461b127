using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The Machine service's operations, through the running program.
    /// </summary>
    public class MachineTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public MachineTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void RegisteredDeviceIsFoundByItsCodeAndASecondRegistrationIsRefused()
        {
            Assert.Equal("设备未注册！", (string)program.Post("Machine", "CheckMachineCode", new { MachineCode = "M-REG" })["Msg"]);

            var first = program.Post("Machine", "RegisterMachineMain", new { MachineCode = "M-REG", MachineName = "柜台一" });
            Assert.Equal(0, (int)first["Code"]);

            var check = program.Post("Machine", "CheckMachineCode", new { MachineCode = "M-REG" });
            Assert.True((bool)check["Data"]);

            var second = program.Post("Machine", "RegisterMachineMain", new { MachineCode = "M-REG", MachineName = "柜台一" });
            Assert.NotEqual(0, (int)second["Code"]);
            Assert.Equal("该设备已注册", (string)second["Msg"]);
        }
    }
}
