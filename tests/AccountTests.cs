/*
 * Drives the Account service end to end through one running program that xUnit shares across every
 * test in the class, so rows written by one test stay visible to the others. Each test seeds a
 * store or logs in under its own acc-… login name, posts operations by name with anonymous objects
 * as JSON bodies, and checks the Code, Msg and Data of the JSON answer. Some tests write tables
 * directly with Sql and read them back with Scalar or Count. Tokens from Account are then sent to
 * other operations or services to show they are accepted.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The Account service's operations, through the running program.
    /// </summary>
    public class AccountTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// The single fixture instance for the class, created once and handed to each test through
        /// the constructor.
        /// </summary>
        private readonly RunningProgram program;

        public AccountTests(RunningProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Targets the Account service. When login is given, its Token is sent; otherwise an empty
        /// token is sent. appId defaults to "21", and ZjPlusLogin with "31" shows that this value
        /// changes the answer's shape.
        /// </summary>
        private JObject Post(string operation, object data = null, JObject login = null, string appId = "21")
        {
            return program.Post("Account", operation, data, token: login == null ? "" : (string)login["Token"], appId: appId);
        }

        [Fact]
        public void CustomerLoginGivesATokenThatAnotherServiceAccepts()
        {
            // The seeded rows are named by prefixing the login name: "acc-login" gives user
            // S-acc-login, customer C-acc-login, machine code M-acc-login and machine id
            // MID-acc-login. The assertions depend on that pattern.
            JObject login = program.LogIn("acc-login");
            Assert.Equal("S-acc-login", (string)login["UserId"]);
            Assert.Equal("C-acc-login", (string)login["CustomerId"]);
            Assert.Equal("M-acc-login", (string)login["Machine"]["MachineCode"]);

            // The token issued by Account is accepted by the Machine service, which answers with
            // this customer's own MID- machine row.
            var machine = program.Post("Machine", "GetCustomerMachine", token: (string)login["Token"]);
            Assert.Equal(0, (int)machine["Code"]);
            Assert.Equal("MID-acc-login", (string)machine["Data"]["MachineId"]);
        }

        [Fact]
        public void CustomerLoginRefusesAWrongPasswordAnUnknownAccountAndAnUnboundDevice()
        {
            // SeedStore creates the account and its device without logging in, so each refusal
            // below comes from CustomerLogin itself.
            program.SeedStore("acc-refuse");
            // The device is the one bound to this account, so the only failing check is the
            // password.
            var wrong = Post("CustomerLogin", new { LoginName = "acc-refuse", LoginPassword = "654321", ReqDevice = new { MachineCode = "M-acc-refuse" } });
            Assert.Equal("账号密码不正确！", (string)wrong["Msg"]);
            // Reading .Type requires Data to be present in the answer; it must come back as a JSON
            // null token, which is mapped to a C# null for the assertion.
            Assert.Null(wrong["Data"].Type == JTokenType.Null ? null : wrong["Data"]);

            // An unknown login name is reported as such even though the device code exists.
            var unknown = Post("CustomerLogin", new { LoginName = "nobody", LoginPassword = Login.Password, ReqDevice = new { MachineCode = "M-acc-refuse" } });
            Assert.Equal("账号不存在！", (string)unknown["Msg"]);

            // A second store is seeded so that M-acc-other is a real device, but one bound to
            // another account than acc-refuse.
            program.SeedStore("acc-other");
            var otherDevice = Post("CustomerLogin", new { LoginName = "acc-refuse", LoginPassword = Login.Password, ReqDevice = new { MachineCode = "M-acc-other" } });
            Assert.Equal("设备关联信息不一致！", (string)otherDevice["Msg"]);

            // Disabling is done by writing EnabledMark = 0 straight into the customer table; the
            // account then logs in with its own device and gets the disabled message.
            program.Sql("UPDATE TJ_WisdomStore_CustomerMain SET EnabledMark = 0 WHERE LoginName = 'acc-other'");
            var disabled = Post("CustomerLogin", new { LoginName = "acc-other", LoginPassword = Login.Password, ReqDevice = new { MachineCode = "M-acc-other" } });
            Assert.Equal("账号已禁用！", (string)disabled["Msg"]);
        }

        [Fact]
        public void ExpiredTokenIsRefusedAsThePipelineRefusesIt()
        {
            JObject login = program.LogIn("acc-expire");
            // A valid token first returns Code 0, so the refusal that follows is caused only by
            // the altered token.
            var ok = Post("ShowGoldWeightMark", login: login);
            Assert.Equal(0, (int)ok["Code"]);
            // Appending "x" makes the token unknown, and the answer is code 1005 with the same
            // expiry message an expired token gets.
            var unknown = program.Post("Account", "ShowGoldWeightMark", token: (string)login["Token"] + "x");
            Assert.Equal(1005, (int)unknown["Code"]);
            Assert.Equal("Token失效过期!", (string)unknown["Msg"]);
        }

        [Fact]
        public void LoginByAccountAndPasswordGivesAWorkingToken()
        {
            program.SeedStore("acc-login2");
            // Unlike CustomerLogin, Login takes the machine code as a flat MachineCode field
            // instead of a ReqDevice object.
            var res = Post("Login", new { LoginName = "acc-login2", LoginPassword = Login.Password, MachineCode = "M-acc-login2" });
            Assert.Equal("访问成功，账号信息已缓存", (string)res["Msg"]);
            Assert.Equal("C-acc-login2", (string)res["Data"]["CustomerId"]);
            Assert.Equal("MID-acc-login2", (string)res["Data"]["Machine"]["MachineId"]);

            var machine = program.Post("Machine", "GetCustomerMachine", token: (string)res["Data"]["Token"]);
            Assert.Equal("M-acc-login2", (string)machine["Data"]["MachineCode"]);

            // No MachineCode is sent here, and the wrong password is still reported.
            var wrong = Post("Login", new { LoginName = "acc-login2", LoginPassword = "x" });
            Assert.Equal("账号密码不正确！", (string)wrong["Msg"]);
        }

        [Fact]
        public void ZjPlusLoginReadsTheErpAccountAndItsTokenIsAccepted()
        {
            program.SeedStore("acc-plus");
            // The admin table is created here, and its row links an admin to C-acc-plus, which is
            // what makes IsCustomerAdmin true below.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CustomerAdminMain (CustomerAdminMainId TEXT PRIMARY KEY, CustomerId TEXT, UserName TEXT, EnabledMark INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CustomerAdminMain VALUES ('A-acc-plus', 'C-acc-plus', '管理员', 1)");

            // "CE"+name is the Encode of the seeded ERP account row;
            // CommonClient.GetAccountPLUSInfo matches on Encode when no UserId is given. PlusMark
            // 2 comes from that row.
            var res = Post("ZjPlusLogin", new { EnCode = "CEacc-plus" });
            Assert.Equal(0, (int)res["Code"]);
            Assert.Equal("C-acc-plus", (string)res["Data"]["CustomerId"]);
            Assert.Equal(2, (int)res["Data"]["PlusMark"]);
            Assert.True((bool)res["Data"]["IsCustomerAdmin"]);

            // ShowGoldWeightMark answers with the ERP account's PFPlusShowGoldWeightMark, which is
            // 1 for a freshly seeded account.
            var mark = program.Post("Account", "ShowGoldWeightMark", token: (string)res["Data"]["Token"]);
            Assert.Equal(1, (int)mark["Data"]);

            // With appId "31" the answer also carries the store's Province and UserName.
            var mini = Post("ZjPlusLogin", new { UserId = "C-acc-plus" }, appId: "31");
            Assert.Equal("浙江省", (string)mini["Data"]["Province"]);
            Assert.Equal("客户acc-plus", (string)mini["Data"]["UserName"]);

            var none = Post("ZjPlusLogin", new { });
            // The expected text ends with a full stop, which the ERP lookup's own empty-input
            // message lacks.
            Assert.Equal("用户ID或者编码不能全为空。", (string)none["Msg"]);
        }

        [Fact]
        public void ZjPlusLogin1ReadsTheErpAccount()
        {
            program.SeedStore("acc-plus1");
            // When a UserId is given, the ERP lookup matches on CustomerId; the answer carries the
            // row's EnCode and LicenseCheckMark.
            var res = Post("ZjPlusLogin1", new { UserId = "C-acc-plus1" });
            Assert.Equal("CEacc-plus1", (string)res["Data"]["EnCode"]);
            Assert.Equal(2, (int)res["Data"]["LicenseCheckMark"]);
            var mark = program.Post("Account", "ShowGoldWeightMark", token: (string)res["Data"]["Token"]);
            Assert.Equal(0, (int)mark["Code"]);

            var unknown = Post("ZjPlusLogin1", new { UserId = "C-nobody" });
            // This is the exact text GetAccountPLUSInfo returns, with code 2003, when no account
            // row matches.
            Assert.Equal("账号不存在", (string)unknown["Msg"]);
        }

        [Fact]
        public void ManagerPasswordIsCheckedAndChanged()
        {
            JObject login = program.LogIn("acc-mana");
            // The manager password is checked separately from the login password.
            Assert.Equal("管理员密码验证成功", (string)Post("CheckManaPswd", new { LoginPassword = Login.ManaPassword }, login)["Msg"]);
            Assert.Equal("账号密码不正确！", (string)Post("CheckManaPswd", new { LoginPassword = "000000" }, login)["Msg"]);

            // The order of these steps matters. Reusing the current password is refused; after the
            // change, the new password passes and the old one is refused.
            Assert.Equal("新密码不能与旧密码一样！", (string)Post("ChangeManaPswd", new { LoginPassword = Login.ManaPassword }, login)["Msg"]);
            Assert.Equal("管理密码修改成功！", (string)Post("ChangeManaPswd", new { LoginPassword = "246810" }, login)["Msg"]);
            Assert.Equal("管理员密码验证成功", (string)Post("CheckManaPswd", new { LoginPassword = "246810" }, login)["Msg"]);
            Assert.Equal("账号密码不正确！", (string)Post("CheckManaPswd", new { LoginPassword = Login.ManaPassword }, login)["Msg"]);
        }

        [Fact]
        public void StoreAccountsAreAddedListedReadAndChanged()
        {
            JObject login = program.LogIn("acc-list");
            // Without a UserId, AddStorkCustomer adds a store account under the caller's customer.
            var added = Post("AddStorkCustomer", new { LoginName = "acc-list-2", LoginPassword = "135790", ManaPassword = "1111", UserName = "二号店" }, login);
            Assert.Equal("账号新增成功!", (string)added["Msg"]);
            // A login name that is already registered is refused.
            Assert.Equal("用户已注册，无法重复注册!", (string)Post("AddStorkCustomer", new { LoginName = "acc-list-2", LoginPassword = "1" }, login)["Msg"]);
            // The sensitive-word filter checks UserName before anything is saved.
            Assert.Equal("您提交的内容包含敏感词，请修改后重新提交", (string)Post("AddStorkCustomer", new { LoginName = "acc-list-3", LoginPassword = "1", UserName = "赌博店" }, login)["Msg"]);

            var list = Post("GetStoreAccountList", new { AccountSearch = new { } }, login);
            // An empty AccountSearch lists the caller's own account and the one just added, so the
            // total is 2.
            Assert.Equal(2, (int)list["RecordCount"]);
            // The added account inherits the caller's CustomerId; its StoreCustomerId is kept for
            // the edit below.
            var second = ((JArray)list["Data"]).Children().First(t => (string)t["LoginName"] == "acc-list-2");
            Assert.Equal("C-acc-list", (string)second["CustomerId"]);

            // the new account logs in with its password
            var secondLogin = Post("Login", new { LoginName = "acc-list-2", LoginPassword = "135790" });
            Assert.Equal(0, (int)secondLogin["Code"]);

            // changed: password and state
            var changed = Post("AddStorkCustomer", new { UserId = (string)second["StoreCustomerId"], LoginPassword = "97531", EnabledMark = 0 }, login);
            Assert.Equal("修改成功!", (string)changed["Msg"]);
            // The old password now fails and the new one logs in.
            Assert.Equal("账号密码不正确！", (string)Post("Login", new { LoginName = "acc-list-2", LoginPassword = "135790" })["Msg"]);
            Assert.Equal(0, (int)Post("Login", new { LoginName = "acc-list-2", LoginPassword = "97531" })["Code"]);
            // After the edit, the CheckMark = 0 filter finds one account.
            Assert.Equal(1, (int)Post("GetStoreAccountList", new { AccountSearch = new { CheckMark = 0 } }, login)["RecordCount"]);

            // The store account's code is "E"+name, unlike the ERP account's "CE" prefix; an
            // unknown code gives the data-error message.
            var info = Post("GetStorkAccountInfo", new { EnCode = "Eacc-list" }, login);
            Assert.Equal("acc-list", (string)info["Data"]["LoginName"]);
            Assert.Equal("MID-acc-list", (string)info["Data"]["MachineId"]);
            Assert.Equal("用户数据获取异常", (string)Post("GetStorkAccountInfo", new { EnCode = "E-nobody" }, login)["Msg"]);
        }

        [Fact]
        public void StoreSettingsAreChanged()
        {
            JObject login = program.LogIn("acc-param");
            // Attributes is a JSON string that is stored and returned verbatim.
            var res = Post("ChangeCustomerParam", new { UserName = "新店名", Attributes = "{\"ShowPrice\":1}" }, login);
            Assert.Equal("修改成功", (string)res["Msg"]);
            var info = Post("GetStorkAccountInfo", new { EnCode = "Eacc-param" }, login);
            Assert.Equal("新店名", (string)info["Data"]["UserName"]);
            Assert.Equal("{\"ShowPrice\":1}", (string)info["Data"]["Attributes"]);
            // The same sensitive-word refusal as AddStorkCustomer applies to UserName here.
            Assert.Equal("您提交的内容包含敏感词，请修改后重新提交", (string)Post("ChangeCustomerParam", new { UserName = "代开发票" }, login)["Msg"]);
        }

        [Fact]
        public void RegistrationIsSavedOnceItsSmsCodeMatches()
        {
            // The SMS code is checked first: with nothing cached for this mobile, the answer is
            // "code expired".
            var reg = new { Mobile = "13712345678", UserName = "张三", ShopBrandName = "金店", Province = "浙江省", ReqCheckMobileEntity = new { VerifyType = "reg", Code = "5678" } };
            Assert.Equal("验证码已过期", (string)Post("RegisterAccountReg", reg)["Msg"]);

            // the SMS platform keeps the code it sent in the shared Redis
            program.Sql("CREATE TABLE IF NOT EXISTS RedisCache (CacheKey TEXT PRIMARY KEY, CacheValue TEXT, ExpireTime TEXT)");
            // The cache key is "ws_" + mobile + VerifyType, here ws_13712345678reg, with an expiry
            // five minutes ahead. The cached 1234 differs from the submitted 5678, so the answer
            // is "wrong code".
            program.Sql("INSERT OR REPLACE INTO RedisCache VALUES ('ws_13712345678reg', '1234', '" + System.DateTime.Now.AddMinutes(5).ToString("yyyy-MM-dd HH:mm:ss") + "')");
            Assert.Equal("验证码错误", (string)Post("RegisterAccountReg", reg)["Msg"]);

            program.Sql("UPDATE RedisCache SET CacheValue = '5678' WHERE CacheKey = 'ws_13712345678reg'");
            // With a matching code, the registration is saved as pending review.
            Assert.Equal("账号注册成功，待审核通过！", (string)Post("RegisterAccountReg", reg)["Msg"]);
            // The saved login password is the mobile's last six digits: 13712345678 gives 345678.
            // The row is stored with CheckMark 1.
            Assert.Equal("345678", (string)program.Scalar("SELECT UserLoginPassword FROM TJ_WisdomStore_AccountReg WHERE Mobile = '13712345678' AND CheckMark = 1"));
            // Submitting again while a registration is pending is refused.
            Assert.Equal("账号待审核，请等待人工确认！", (string)Post("RegisterAccountReg", reg)["Msg"]);

            // Validation order: a missing ReqCheckMobileEntity is reported first, then a malformed
            // mobile, then a missing ShopBrandName.
            Assert.Equal("验证参数为空", (string)Post("RegisterAccountReg", new { Mobile = "13712345678" })["Msg"]);
            Assert.Equal("请输入正确手机号", (string)Post("RegisterAccountReg", new { Mobile = "123", ReqCheckMobileEntity = new { VerifyType = "reg", Code = "1" } })["Msg"]);
            Assert.Equal("品牌名称不能为空", (string)Post("RegisterAccountReg", new { Mobile = "13712345678", UserName = "张三", Province = "浙江省", ReqCheckMobileEntity = new { VerifyType = "reg", Code = "1" } })["Msg"]);
        }

        [Fact]
        public void MiniProgramStateAndCodes()
        {
            JObject login = program.LogIn("acc-wx");
            // The WeChat app row and its expansion row both carry AppId wx-acc-wx for C-acc-wx.
            // The scene-code step needs the expansion row.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WeChat_APPMain (APPMainId TEXT PRIMARY KEY, CustomerId TEXT, CategoryId INTEGER, AppId TEXT, AppSecret TEXT, Source INTEGER, Enable INTEGER, WeChatSource INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WeChat_APPMain (APPMainId, CustomerId, CategoryId, AppId, AppSecret, Source, Enable, WeChatSource) VALUES ('APP-acc-wx', 'C-acc-wx', 1, 'wx-acc-wx', 'secret-acc-wx', 1, 1, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WeChat_CustomerAPPExpand (CustomerAPPExpandId TEXT PRIMARY KEY, CustomerId TEXT, CategoryId INTEGER, AppId TEXT, AppSecret TEXT)");
            program.Sql("INSERT OR REPLACE INTO TJ_WeChat_CustomerAPPExpand VALUES ('X-acc-wx', 'C-acc-wx', 1, 'wx-acc-wx', 'secret-acc-wx')");

            var status = Post("GetWxAppMainStatus", new { UserId = "C-acc-wx" }, login);
            Assert.Equal(0, (int)status["Code"]);
            Assert.Equal(1, (int)status["Data"]);
            var offShelf = Post("GetWxAppMainStatus", new { UserId = "C-none" }, login);
            // A customer with no app row gets the maintenance message instead of a status.
            Assert.Equal("系统维护中\n暂停小程序服务，请前往门店体验", (string)offShelf["Msg"]);

            var session = Post("JsCode2Json", new { Code = "js-code-1", WxAppID = "wx-acc-wx" }, login);
            // The expected openid is "o" followed by the first 27 characters of the MD5 of
            // "appid|code", 28 characters in all, so it stays stable for the same app and code.
            Assert.Equal("o" + RunningProgram.Md5("wx-acc-wx|js-code-1").Substring(0, 27), (string)session["Data"]["openid"]);
            // An AppID with no app row gets the "application in progress" message.
            Assert.Equal("小程序正在加急申请中，请等待...", (string)Post("JsCode2Json", new { Code = "js-code-1", WxAppID = "wx-none" }, login)["Msg"]);

            var code = Post("WxMiniProSceneCode", new { CategoryId = "P_04_1", SceneParam = "ring" }, login);
            string url = (string)code["Data"];
            // The code picture is saved under /Upload/WxMiniCode/, named after the ERP encode
            // CE+name.
            Assert.StartsWith("/Upload/WxMiniCode/CEacc-wx_", url);
            // The leading slash is trimmed first, because Path.Combine would discard Site if given
            // a rooted second path.
            Assert.True(File.Exists(Path.Combine(RunningProgram.Site, url.TrimStart('/'))));
            JObject other = program.LogIn("acc-wx-none");
            // An account with no expansion row is refused with "extended application does not
            // exist".
            Assert.Equal("扩展应用不存在！", (string)Post("WxMiniProSceneCode", new { CategoryId = "P_04_1", SceneParam = "ring" }, other)["Msg"]);
        }

        [Fact]
        public void ShowGoldWeightMarkIsTheErpAccountsSetting()
        {
            JObject login = program.LogIn("acc-gold");
            // The ERP account row is edited directly, and ShowGoldWeightMark returns the new value
            // 2.
            program.Sql("UPDATE ZBS_Common_AccountPLUSInfo SET PFPlusShowGoldWeightMark = 2 WHERE CustomerId = 'C-acc-gold'");
            var res = Post("ShowGoldWeightMark", login: login);
            Assert.Equal(2, (int)res["Data"]);
        }

        [Fact]
        public void ConsumerIsSavedAndEdited()
        {
            JObject login = program.LogIn("acc-consumer");
            Assert.Equal("保存成功", (string)Post("SaveConsumerMain", new { OpenId = "open-1", NickName = "小王", HeadImgUrl = "http://img/1.png" }, login)["Msg"]);
            // A second save with the same OpenId updates the existing row instead of adding one.
            // The first NickName stays, while the new Mobile is stored.
            Assert.Equal("保存成功", (string)Post("SaveConsumerMain", new { OpenId = "open-1", NickName = "微信用户", Mobile = "13600000000" }, login)["Msg"]);
            Assert.Equal(1, program.Count("SELECT COUNT(*) FROM TJ_WisdomStore_ConsumerMain WHERE OpenId = 'open-1'"));
            Assert.Equal("小王", (string)program.Scalar("SELECT NickName FROM TJ_WisdomStore_ConsumerMain WHERE OpenId = 'open-1'"));
            Assert.Equal("13600000000", (string)program.Scalar("SELECT Mobile FROM TJ_WisdomStore_ConsumerMain WHERE OpenId = 'open-1'"));
            // With IsCheckSensitives set, a sensitive NickName gives a nonzero Code.
            var refused = Post("SaveConsumerMain", new { OpenId = "open-2", NickName = "赌博", IsCheckSensitives = true }, login);
            Assert.NotEqual(0, (int)refused["Code"]);
        }

        [Fact]
        public void StoreAddressComesFromTheAddressOrTheSkin()
        {
            JObject login = program.LogIn("acc-addr");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CustomerShippingAddress (ShippingAddressId TEXT PRIMARY KEY, CustomerId TEXT, AcceptProvince TEXT, AcceptCity TEXT, AcceptCounty TEXT, AcceptAddress TEXT, AcceptMobile TEXT, AcceptName TEXT, CategoryId INTEGER, DefaultMark INTEGER)");
            // The default shipping address row is returned as is; AddressCategory comes back as 5.
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CustomerShippingAddress VALUES ('AD-1', 'C-acc-addr', '浙江省', '杭州市', '西湖区', '文三路1号', '0571-88888888', '金店', 1, 1)");
            var res = Post("GetCusShippingAddressModel", login: login);
            Assert.Equal("杭州市", (string)res["Data"]["AcceptCity"]);
            Assert.Equal(5, (int)res["Data"]["AddressCategory"]);

            JObject skinned = program.LogIn("acc-skin");
            // acc-skin has no address row but is linked to a skin. Its details are picked by
            // ScenesId: StoreAddressInfo fills the address from ValueA to ValueD, and BrandInfo's
            // ValueB becomes AcceptName.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CommonAPPSkinLink (APPSkinLinkId TEXT PRIMARY KEY, APPSkinId TEXT, CustomerId TEXT)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CommonAPPSkinLink VALUES ('SL-1', 'SK-1', 'C-acc-skin')");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CommonAPPSkin (APPSkinId TEXT PRIMARY KEY, SkinName TEXT)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CommonAPPSkin VALUES ('SK-1', '金色')");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CommonAPPSkinDetail (APPSkinDetailId TEXT PRIMARY KEY, APPSkinId TEXT, ScenesId TEXT, ValueA TEXT, ValueB TEXT, ValueC TEXT, ValueD TEXT, SortCode INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_CommonAPPSkinDetail VALUES ('D-1', 'SK-1', 'StoreAddressInfo', '江苏省', '南京市', '玄武区', '中山路2号', 1), ('D-2', 'SK-1', 'BrandInfo', '', '品牌金店', '', '', 2), ('D-3', 'SK-1', 'CustomerServiceInfo', '', '025-66666666', '', '', 3)");
            var fromSkin = Post("GetCusShippingAddressModel", login: skinned);
            Assert.Equal("南京市", (string)fromSkin["Data"]["AcceptCity"]);
            Assert.Equal("品牌金店", (string)fromSkin["Data"]["AcceptName"]);
        }

        [Fact]
        public void TransferredAccountGetsAPriceSchemeFromItsOldAddPrices()
        {
            JObject login = program.LogIn("acc-transf");
            // The client customer row is given this login name so that the LoginNames list below
            // matches it.
            program.Sql("UPDATE TJ_WisdomStore_ClientCustomerMain SET LoginName = 'acc-transf' WHERE CustomerId = 'C-acc-transf'");
            program.Sql("CREATE TABLE IF NOT EXISTS TalberenZJ_ClientV2AddPriceMain (ClientAddPriceId TEXT PRIMARY KEY, AddPriceSaveId TEXT, AppId INTEGER, CustomerId TEXT, PriceAddId TEXT, PriceAddName TEXT, SortCode INTEGER, CheckMark INTEGER)");
            // A row with CustomerId '0' supplies the price-add name 足金999 used for the new scheme.
            program.Sql("INSERT OR REPLACE INTO TalberenZJ_ClientV2AddPriceMain (ClientAddPriceId, AddPriceSaveId, AppId, CustomerId, PriceAddId, PriceAddName, SortCode, CheckMark) VALUES ('T-1', '', 1, '0', '317be886-9185-4d69-91f2-eb27de00bd44', '足金999', 1, 0)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientAddPrice (ClientAddPriceId TEXT PRIMARY KEY, CustomerId TEXT, PriceAddId TEXT, FromMark INTEGER, AddPriceCategory INTEGER, WorkFeeCategory INTEGER, GoldPriceCategory INTEGER, AddWorkFeeValue NUMERIC, AccessoryAddPrice NUMERIC)");
            // The account's existing add-price row has a work-fee value of 20 and an accessory add
            // price of 1.5.
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ClientAddPrice VALUES ('CA-1', 'C-acc-transf', '8B06D35C-B666-4C64-BB70-0EEEB3AB9C38', 3, 1, 1, 1, 20, 1.5)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientAddPriceBatch (ClientAddPriceBatchId TEXT PRIMARY KEY, ClientAddPriceId TEXT, AddPriceCategory INTEGER, StartSearch NUMERIC, EndSearch NUMERIC, AddPriceValue NUMERIC, SortCode INTEGER)");
            // Two weight ranges for that add price: 0–10 adds 30 and 10–100 adds 25.
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ClientAddPriceBatch VALUES ('B-1', 'CA-1', 1, 0, 10, 30, 1), ('B-2', 'CA-1', 1, 10, 100, 25, 2)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientShopSearch (ShopSearchId TEXT PRIMARY KEY, CustomerId TEXT, PriceAddId TEXT, PriceAddMark INTEGER, GoldWeightMark INTEGER, FeePriceMark INTEGER, GoldWeightShopMark INTEGER, GoldPriceMark INTEGER)");
            program.Sql("INSERT OR REPLACE INTO TJ_WisdomStore_ClientShopSearch VALUES ('SS-1', 'C-acc-transf', '8B06D35C-B666-4C64-BB70-0EEEB3AB9C38', 1, 1, 1, 0, 1)");

            var res = Post("TransfAccountAddPriceGold", new { SaveName = "转让方案", LoginNames = new[] { "acc-transf" } }, login);
            Assert.Equal(0, (int)res["Code"]);
            // The scheme is saved under the SaveName from the request.
            Assert.Equal("转让方案", (string)program.Scalar("SELECT SaveName FROM TalberenZJ_ClientV2AddPriceSave WHERE CustomerId = 'C-acc-transf'"));
            Assert.Equal(1, program.Count("SELECT ShopGoldPriceV2SetMark FROM TJ_WisdomStore_ClientCustomerMain WHERE CustomerId = 'C-acc-transf'"));
            // two work-fee ranges, the accessory fee: three fees on the one gold of 足金999
            Assert.Equal(3, program.Count("SELECT COUNT(*) FROM TalberenZJ_ClientAddPriceFees"));
        }

        [Fact]
        public void LicencePicturesAreRead()
        {
            // A random fragment makes the company name unique, so the search in the day's shared
            // log cannot match lines from earlier runs.
            string company = "杭州金店" + System.Guid.NewGuid().ToString("N").Substring(0, 8) + "有限公司";
            string folder = Path.Combine(Path.GetTempPath(), "acc-licence-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string licence = Path.Combine(folder, "licence.jpg");
            // The expected licence fields are written to a file named after the picture plus
            // ".json"; the picture itself is never created.
            File.WriteAllText(licence + ".json", "{\"CompanyName\":\"" + company + "\",\"LegalPerson\":\"张三\",\"CompanyNo\":\"91330100MA0000000X\"}");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CustomerRealUser (RealUserId TEXT PRIMARY KEY, CustomerId TEXT, StoreMark INTEGER, CompanyCardFlag TEXT, CompanyLicensePictures TEXT, UserRealName TEXT)");
            // The picture path stored on the real-user row is the one whose .json file was just
            // written.
            program.Sql($"INSERT OR REPLACE INTO TJ_WisdomStore_CustomerRealUser VALUES ('R-1', 'C-1', 1, '1', '{licence}', '张三')");

            // Called with no login and an empty body, it still returns Code 0.
            var res = Post("VerifyAccountInfo", new { });
            Assert.Equal(0, (int)res["Code"]);
            // what was read from the licence is logged for the CRM
            string log = File.ReadAllText(Path.Combine(RunningProgram.Site, "Log", "WcfInterface_" + System.DateTime.Now.ToString("yyyyMMdd") + ".log"));
            Assert.Contains("\"CompanyName\":\"" + company + "\"", log);
            // The temporary folder is removed only when every assertion above has passed.
            Directory.Delete(folder, true);
        }
    }
}
