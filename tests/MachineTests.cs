/*
 * Black-box tests that drive the Machine service of a running program with JSON posts and check
 * the replies and the database rows left behind. One RunningProgram fixture is shared by every
 * test in the class. Each test works under its own login name and machine codes, so tests don't
 * see each other's rows. Most tests log in through the fixture and call the private Post helper,
 * which adds the login's token. The running-log tests feed start and end times through
 * RunningMinutes and compare the per-day minutes stored.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The Machine service's operations, through the running program.
    /// </summary>
    public class MachineTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// xUnit builds this fixture once and passes the same instance to every test in the class,
        /// so any row a test writes stays there for the others.
        /// </summary>
        private readonly RunningProgram program;

        public MachineTests(RunningProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void RegisteredDeviceIsFoundByItsCodeAndASecondRegistrationIsRefused()
        {
            // Before registration the code is unknown, so the check answers with a message rather
            // than Data true.
            Assert.Equal("设备未注册！", (string)program.Post("Machine", "CheckMachineCode", new { MachineCode = "M-REG" })["Msg"]);

            var first = program.Post("Machine", "RegisterMachineMain", new { MachineCode = "M-REG", MachineName = "柜台一" });
            Assert.Equal(0, (int)first["Code"]);

            var check = program.Post("Machine", "CheckMachineCode", new { MachineCode = "M-REG" });
            Assert.True((bool)check["Data"]);

            // Registering the same code again must give a non-zero Code and the duplicate message.
            var second = program.Post("Machine", "RegisterMachineMain", new { MachineCode = "M-REG", MachineName = "柜台一" });
            Assert.NotEqual(0, (int)second["Code"]);
            Assert.Equal("该设备已注册", (string)second["Msg"]);
        }
    
        /// <summary>
        /// Reads Token from the top level of the object it is given, so it expects what
        /// program.LogIn returns. The raw Account reply in the bound-device test carries it under
        /// Data instead.
        /// </summary>
        private JObject Post(string operation, object data, JObject login)
        {
            return program.Post("Machine", operation, data, token: (string)login["Token"]);
        }

        [Fact]
        public void RegisteredDeviceBoundToAStoreIsFoundByItsCustomer()
        {
            program.Post("Machine", "RegisterMachineMain", new { MachineCode = "M-bound", MachineName = "前台" });
            program.SeedStore("mach-bound");
            // Marks the new device as checked and then points the seeded store's machine link at
            // its MachineId. The login below names the device, and the test then expects
            // GetCustomerMachine to return it.
            program.Sql("UPDATE TJ_WisdomStore_MachineMain SET CheckMark = 1 WHERE MachineCode = 'M-bound'");
            program.Sql("UPDATE TJ_WisdomStore_CustomerMachineLink SET MachineId = (SELECT MachineId FROM TJ_WisdomStore_MachineMain WHERE MachineCode = 'M-bound') WHERE StoreCustomerId = 'S-mach-bound'");
            // SeedStore("mach-bound") is expected to create the store customer S-mach-bound that
            // the link update above targets.
            var login = program.Post("Account", "CustomerLogin", new { LoginName = "mach-bound", LoginPassword = Login.Password, ReqDevice = new { MachineCode = "M-bound" } });

            var res = program.Post("Machine", "GetCustomerMachine", token: (string)login["Data"]["Token"]);
            Assert.Equal("M-bound", (string)res["Data"]["MachineCode"]);
            Assert.Equal("前台", (string)res["Data"]["MachineName"]);
        }

        [Fact]
        public void DeviceIsRenamed()
        {
            JObject login = program.LogIn("mach-update");
            var res = Post("UpdateMachineMain", new { MachineCode = "M-mach-update", MachineName = "二号收银机" }, login);
            Assert.Equal("设备信息修改成功！", (string)res["Msg"]);
            Assert.Equal("二号收银机", (string)Post("GetCustomerMachine", null, login)["Data"]["MachineName"]);
            // An unknown machine code is expected to give the not-exists message, not an error.
            Assert.Equal("设备信息不存在", (string)Post("UpdateMachineMain", new { MachineCode = "M-none" }, login)["Msg"]);
        }

        [Fact]
        public void SelfCheckPutsTheDeviceOnlineAndLogsIt()
        {
            JObject login = program.LogIn("mach-check");
            var res = Post("MachineSelfCheck", new { SearchString = "MID-mach-check" }, login);
            Assert.Equal("操作成功", (string)res["Msg"]);
            // The expected 1 is the OnlineMark value returned by this query, so the flag must be
            // set after the self-check.
            Assert.Equal(1, program.Count("SELECT OnlineMark FROM TJ_WisdomStore_MachineMain WHERE MachineId = 'MID-mach-check'"));
            // The self-check must also write exactly one log row tying the device to its store
            // customer.
            Assert.Equal(1, program.Count("SELECT COUNT(*) FROM TJ_WisdomStore_CustomerMachineLog WHERE MachineId = 'MID-mach-check' AND StoreCustomerId = 'S-mach-check'"));
            // An unknown machine id is expected to give a message rather than an error.
            Assert.Equal("设备ID不存在", (string)Post("MachineSelfCheck", new { SearchString = "MID-none" }, login)["Msg"]);
        }

        [Fact]
        public void DevicesOfAStoreAreListed()
        {
            JObject login = program.LogIn("mach-list");
            var res = Post("GetMachineMain", new { AccountSearch = new { SearchString = "S-mach-list" } }, login);
            Assert.Equal(1, (int)res["RecordCount"]);
            Assert.Equal("MID-mach-list", (string)res["Data"][0]["MachineId"]);
        }

        [Fact]
        public void RunningLogIsSaved()
        {
            JObject login = program.LogIn("mach-run");
            var res = Post("SaveMachineRunningLog", new { MachineId = "MID-mach-run", RunningModels = new[] { new { StartDate = "2026-03-02 08:00:00", EndDate = "2026-03-02 10:30:00" } } }, login);
            Assert.Equal("保存成功", (string)res["Msg"]);
            // 08:00 to 10:30 is 150 minutes, summed over whatever rows the save wrote.
            Assert.Equal(150, program.Count("SELECT SUM(TakeMinute) FROM TJ_WisdomStore_MachineRunningLog WHERE MachineId = 'MID-mach-run'"));
        }

        [Fact]
        public void ScannedImagesAreListedAndDeleted()
        {
            JObject login = program.LogIn("mach-img");
            var upload = Post("ScanUpload", new { MachineId = "MID-mach-img", CustomerId = "C-mach-img", CategoryId = 1, ImgUrls = new[] { "/img/a.png", "/img/b.png" } }, login);
            Assert.Equal("上传成功！", (string)upload["Msg"]);
            // The batch of ten URLs is refused, and the later count of 2 shows it stored nothing.
            Assert.Equal("上传失败！一次最多9张", (string)Post("ScanUpload", new { MachineId = "MID-mach-img", ImgUrls = Enumerable.Repeat("/img/x.png", 10) }, login)["Msg"]);

            var list = Post("GetMachineImgLogList", new { }, login);
            Assert.Equal(2, (int)list["RecordCount"]);
            // The delete call takes the ids as one comma-separated string.
            string ids = string.Join(",", ((JArray)list["Data"]).Select(t => (string)t["MachineImgLogId"]));

            Assert.Equal("删除成功！", (string)Post("DeleteMachineImgLog", new { MachineImgLogIds = ids }, login)["Msg"]);
            Assert.Equal(0, (int)Post("GetMachineImgLogList", new { }, login)["RecordCount"]);
        }

        [Fact]
        public void QrCodeIsAPngImage()
        {
            JObject login = program.LogIn("mach-qr");
            var res = Post("GetQrCode", new { Content = "https://store.example/?", Pixel = 4 }, login);
            byte[] png = Convert.FromBase64String((string)res["Data"]);
            // A PNG file always starts with the bytes 0x89 followed by "PNG".
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, png.Take(4).ToArray());
        }

        [Fact]
        public void ScannedImagesOfAnotherStoreAreNotDeleted()
        {
            JObject owner = program.LogIn("mach-img-own");
            Post("ScanUpload", new { MachineId = "MID-mach-img-own", CustomerId = "C-mach-img-own", CategoryId = 1, ImgUrls = new[] { "/img/own.png" } }, owner);
            string id = (string)Post("GetMachineImgLogList", new { }, owner)["Data"][0]["MachineImgLogId"];

            // A second store's login tries the delete, and the next line checks that the owner
            // still has the row.
            Assert.Equal("删除失败！", (string)Post("DeleteMachineImgLog", new { MachineImgLogIds = id }, program.LogIn("mach-img-other"))["Msg"]);
            Assert.Equal(1, (int)Post("GetMachineImgLogList", new { }, owner)["RecordCount"]);
        }

        [Fact]
        public void RunningLogKeepsTheNightsMinutesWhenALaterRunCrossesMidnight()
        {
            // The runs are 08-10, 22-02 and 20-03. They split at midnight: 03-01 gets 120+120,
            // 03-02 gets 120+240 and 03-03 gets 180.
            Assert.Equal("03-01=240,03-02=360,03-03=180", RunningMinutes("mach-run-a", "03-01 08:00", "03-01 10:00", "03-01 22:00", "03-02 02:00", "03-02 20:00", "03-03 03:00"));
        }

        [Fact]
        public void RunningLogCountsARunPastMidnightFromItsOwnStart()
        {
            // The 22-02 run gives its 120 minutes before midnight to 03-01 and its 120 after to
            // 03-02.
            Assert.Equal("03-01=240,03-02=120", RunningMinutes("mach-run-d", "03-01 08:00", "03-01 10:00", "03-01 22:00", "03-02 02:00"));
        }

        [Fact]
        public void RunningLogContinuesTheDayAfterARunPastMidnight()
        {
            // The first run adds its 120 minutes after midnight to the 240 from 20:00 on 03-02.
            Assert.Equal("03-01=120,03-02=360,03-03=180", RunningMinutes("mach-run-b", "03-01 22:00", "03-02 02:00", "03-02 20:00", "03-03 03:00"));
        }

        [Fact]
        public void RunningLogRecordsEachDayOnce()
        {
            // 03-02 gets 120 from the night run and 120 from 08-10. The expected string lists that
            // day once, so the two parts must share one row.
            Assert.Equal("03-01=240,03-02=240", RunningMinutes("mach-run-f", "03-01 08:00", "03-01 10:00", "03-01 22:00", "03-02 02:00", "03-02 08:00", "03-02 10:00"));
        }

        /// <summary>
        /// Saves the runs (start, end pairs, "MM-dd HH:mm" in 2026) of the store's device and answers its running log as "MM-dd=minutes" by day.
        /// </summary>
        private string RunningMinutes(string loginName, params string[] times)
        {
            // Pairs the times in order, and an odd last time is dropped by the integer division.
            // "03-01 08:00" becomes "2026-03-01 08:00:00".
            var runs = Enumerable.Range(0, times.Length / 2).Select(i => new { StartDate = "2026-" + times[2 * i] + ":00", EndDate = "2026-" + times[2 * i + 1] + ":00" }).ToArray();
            Assert.Equal("保存成功", (string)Post("SaveMachineRunningLog", new { MachineId = "MID-" + loginName, RunningModels = runs }, program.LogIn(loginName))["Msg"]);
            // substr from position 6 for 5 characters turns "2026-03-01..." into "03-01". Each row
            // gives one entry, so a day stored twice would show up twice.
            return (string)program.Scalar($"SELECT group_concat(Day, ',') FROM (SELECT substr(StatisticsDate, 6, 5) || '=' || TakeMinute AS Day FROM TJ_WisdomStore_MachineRunningLog WHERE MachineId = 'MID-{loginName}' ORDER BY StatisticsDate, StartDate)");
        }
    }
}
