using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TALBEREN.Application.ToolWcfService.Tests.Support
{
    /// <summary>
    /// Signs a store in, as the cash-register app does: a store account (password kept as CustomerLogin checks it)
    /// of a customer, with a checked device bound to it, put in with SQL; then Account.CustomerLogin.
    /// </summary>
    public static class Login
    {
        /// <summary>
        /// The plain password of the seeded accounts.
        /// </summary>
        public const string Password = "123456";

        /// <summary>
        /// The plain manager password of the seeded accounts.
        /// </summary>
        public const string ManaPassword = "888888";

        /// <summary>
        /// Seeds the store account loginName (ids derived from it: StoreCustomerId "S-", CustomerId "C-", device code "M-")
        /// and logs in with CustomerLogin; returns the login's Data (Token, UserId = StoreCustomerId, CustomerId, EnCode,
        /// CustomerEnCode, Machine, ...) plus "MachineCode" and "Password".
        /// </summary>
        public static JObject LogIn(this RunningProgram program, string loginName = "store001")
        {
            // The account has to exist before CustomerLogin checks its password.
            program.SeedStore(loginName);
            var res = program.Post("Account", "CustomerLogin", new { LoginName = loginName, LoginPassword = Password, ReqDevice = new { MachineCode = "M-" + loginName } });
            // A failed login stops the test with the whole response in the message.
            if ((int)res["Code"] != 0)
            {
                throw new InvalidOperationException("login failed: " + res);
            }
            var data = (JObject)res["Data"];
            // Added for callers that must repeat the device code or the plain password.
            data["MachineCode"] = "M-" + loginName;
            data["Password"] = Password;
            return data;
        }

        /// <summary>
        /// Puts in the store account loginName, its customer (also in the ERP's account table) and its device, bound; idempotent.
        /// </summary>
        public static void SeedStore(this RunningProgram program, string loginName)
        {
            // The pass key depends only on the login name, so seeding again yields the same hashes
            // and the same row.
            string passKey = Md5("key-" + loginName).Substring(0, 16);
            string storeId = "S-" + loginName, customerId = "C-" + loginName, machineId = "MID-" + loginName;
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CustomerMain (StoreCustomerId TEXT PRIMARY KEY, CustomerId TEXT, CustomerEnCode TEXT, EnCode TEXT, LoginName TEXT, LoginPassword TEXT, ManaPassword TEXT, PassKey TEXT, UserName TEXT, Mobile TEXT, EnabledMark INTEGER)");
            program.Sql($"INSERT OR REPLACE INTO TJ_WisdomStore_CustomerMain (StoreCustomerId, CustomerId, CustomerEnCode, EnCode, LoginName, LoginPassword, ManaPassword, PassKey, UserName, Mobile, EnabledMark) VALUES ('{storeId}', '{customerId}', 'CE{loginName}', 'E{loginName}', '{loginName}', '{Hash(Password, passKey)}', '{Hash(ManaPassword, passKey)}', '{passKey}', '门店{loginName}', '13800000000', 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientCustomerMain (CustomerId TEXT PRIMARY KEY, CustomerIntId INTEGER, EnCode TEXT, LoginName TEXT, UserName TEXT, AppMark INTEGER, Province TEXT, City TEXT, Mobile TEXT)");
            // CustomerIntId is the first 6 hex digits of MD5(loginName), at most 0xFFFFFF =
            // 16777215, so it fits an int.
            program.Sql($"INSERT OR REPLACE INTO TJ_WisdomStore_ClientCustomerMain (CustomerId, CustomerIntId, EnCode, LoginName, UserName, AppMark, Province, City, Mobile) VALUES ('{customerId}', {Convert.ToInt32(Md5(loginName).Substring(0, 6), 16)}, 'CE{loginName}', '{loginName}', '客户{loginName}', 1, '浙江省', '杭州市', '13900000000')");
            program.Sql("CREATE TABLE IF NOT EXISTS ZBS_Common_AccountPLUSInfo (CustomerId TEXT PRIMARY KEY, Encode TEXT, OnlineMark TEXT, LicenseCheckMark INTEGER, PlusTestMark INTEGER, PlusMark INTEGER, PFPlusShowGoldWeightMark INTEGER)");
            program.Sql($"INSERT OR REPLACE INTO ZBS_Common_AccountPLUSInfo (CustomerId, Encode, OnlineMark, LicenseCheckMark, PlusTestMark, PlusMark, PFPlusShowGoldWeightMark) VALUES ('{customerId}', 'CE{loginName}', '1', 2, 0, 2, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_MachineMain (MachineId TEXT PRIMARY KEY, MachineCode TEXT, EnCode TEXT, MachineName TEXT, StoreCustomerId TEXT, EnabledMark INTEGER, CheckMark INTEGER)");
            // Machine EnCode is the same 6 hex digits, upper-cased.
            program.Sql($"INSERT OR REPLACE INTO TJ_WisdomStore_MachineMain (MachineId, MachineCode, EnCode, MachineName, StoreCustomerId, EnabledMark, CheckMark) VALUES ('{machineId}', 'M-{loginName}', '{Md5(loginName).Substring(0, 6).ToUpper()}', '收银机{loginName}', '{storeId}', 1, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_CustomerMachineLink (CustomerMachineLinkId TEXT PRIMARY KEY, StoreCustomerId TEXT, MachineId TEXT, CategoryId INTEGER, EnabledMark INTEGER)");
            // This link binds the device to the store account.
            program.Sql($"INSERT OR REPLACE INTO TJ_WisdomStore_CustomerMachineLink (CustomerMachineLinkId, StoreCustomerId, MachineId, CategoryId, EnabledMark) VALUES ('L-{loginName}', '{storeId}', '{machineId}', 1, 1)");
        }

        /// <summary>
        /// A password as the account keeps it: MD5(DES(plain, passKey) lower-cased), lower-cased; DES key = first 8 of MD5(passKey) upper-cased.
        /// </summary>
        public static string Hash(string plain, string passKey)
        {
            using (var des = new DESCryptoServiceProvider())
            {
                // The DES key and the IV are the same 8 ASCII characters.
                byte[] key = Encoding.ASCII.GetBytes(Md5(passKey).ToUpper().Substring(0, 8));
                des.Key = key;
                des.IV = key;
                byte[] input = Encoding.UTF8.GetBytes(plain);
                // CBC with PKCS7 padding is the provider's default. "123456" is 6 bytes, which
                // pads to one 8-byte block and 16 hex characters.
                byte[] encrypted = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
                // The cipher bytes are written as upper-case hex, then lower-cased before the MD5.
                return Md5(string.Concat(encrypted.Select(b => b.ToString("X2"))).ToLower());
            }
        }

        private static string Md5(string text)
        {
            return RunningProgram.Md5(text);
        }
    }
}
