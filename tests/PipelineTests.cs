/*
 * Sends GetCustomerMachine to the Machine service with one fault in each test and checks the
 * refusal code it gets back. The codes are: 1 with a message for a missing token, 1003 for a wrong
 * Sign, 1001 for an old Time, and 1005 with a message for an unknown token.
 */
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The request check that every operation runs first (VerificationHelp), through the running program.
    /// </summary>
    public class PipelineTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public PipelineTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void MissingTokenIsRefused()
        {
            var res = program.Post("Machine", "GetCustomerMachine");
            Assert.Equal(1, (int)res["Code"]);
            Assert.Equal("Token不存在!", (string)res["Msg"]);
        }

        [Fact]
        public void BadSignatureIsRefused()
        {
            // Only the Sign is wrong here; it is a well-formed 32-hex-digit value that does not
            // match the request.
            var res = program.Post("Machine", "GetCustomerMachine", token: "some-token", sign: "0123456789abcdef0123456789abcdef");
            Assert.Equal(1003, (int)res["Code"]);
        }

        [Fact]
        public void StaleTimeIsRefused()
        {
            // Only Time is off: it is set 3600 below RunningProgram.Now().
            var res = program.Post("Machine", "GetCustomerMachine", token: "some-token", time: RunningProgram.Now() - 3600);
            Assert.Equal(1001, (int)res["Code"]);
        }

        [Fact]
        public void UnknownTokenIsRefused()
        {
            var res = program.Post("Machine", "GetCustomerMachine", token: "no-such-token");
            Assert.Equal(1005, (int)res["Code"]);
            Assert.Equal("Token失效过期!", (string)res["Msg"]);
        }
    }
}
