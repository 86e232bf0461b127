using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace TALBEREN.Application.ToolWcfService.Tests.Support
{
    /// <summary>
    /// Puts rows into the program's tables as a user does with sqlite3, and logs in the organisation's admin.
    /// </summary>
    public static class StoreSeed
    {
        /// <summary>
        /// Inserts a row (the first property is the key; an existing row is kept). The table is made, or widened to
        /// the row's columns, if need be; the program widens it to its entity's columns on first use.
        /// </summary>
        public static void Row(this RunningProgram program, string table, object row)
        {
            var props = row.GetType().GetProperties();
            // A column's type comes from the value's runtime type. A null value gives TEXT.
            string Type(object v) => v is int || v is long ? "INTEGER" : v is decimal || v is double ? "NUMERIC" : "TEXT";
            // Quotes are doubled, and numbers and dates use the invariant culture, so 1.5 stays
            // "1.5" and dates keep milliseconds.
            string Value(object v) => v == null ? "NULL"
                : v is DateTime d ? "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'"
                : v is string s ? "'" + s.Replace("'", "''") + "'"
                : Convert.ToString(v, CultureInfo.InvariantCulture);
            // Only the first property becomes the primary key, so property order in the anonymous
            // object matters.
            var columns = props.Select((p, i) => "\"" + p.Name + "\" " + Type(p.GetValue(row)) + (i == 0 ? " PRIMARY KEY" : ""));
            program.Sql($"CREATE TABLE IF NOT EXISTS \"{table}\" ({string.Join(", ", columns)})");
            // For a table made earlier with fewer columns, each missing column is added. Columns
            // that already exist raise "duplicate column", which is ignored.
            foreach (var p in props.Skip(1))
            {
                try
                {
                    program.Sql($"ALTER TABLE \"{table}\" ADD COLUMN \"{p.Name}\" {Type(p.GetValue(row))}");
                }
                catch (Exception e) when (e.Message.Contains("duplicate column"))
                {
                }
            }
            // When the key already exists, the old row is kept unchanged.
            program.Sql($"INSERT OR IGNORE INTO \"{table}\" ({string.Join(", ", props.Select(p => "\"" + p.Name + "\""))}) "
                + $"VALUES ({string.Join(", ", props.Select(p => Value(p.GetValue(row))))})");
        }

        /// <summary>
        /// The admin's password as the program keeps it: DES with the first 8 characters of MD5(PassKey + AppKey).
        /// </summary>
        public static string AdminPassword(string password, string passKey)
        {
            // The DES key is 8 bytes: the first 8 characters of the upper-case hex MD5, as ASCII.
            // The same bytes serve as the IV.
            string key = RunningProgram.Md5(passKey + RunningProgram.Setting("AppKey")).ToUpper().Substring(0, 8);
            using (var des = new DESCryptoServiceProvider { Key = Encoding.ASCII.GetBytes(key), IV = Encoding.ASCII.GetBytes(key) })
            {
                byte[] input = Encoding.UTF8.GetBytes(password);
                // DES defaults to CBC with PKCS7 padding, so "123456" fills one 8-byte block and
                // becomes 16 hex characters.
                byte[] output = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
                return string.Concat(output.Select(b => b.ToString("X2")));
            }
        }

        /// <summary>
        /// Seeds an organisation admin (its own store is customerId) and logs it in; returns the login's Data
        /// (Token, CustomerId, CustomerAdminMainId).
        /// </summary>
        public static JObject AdminLogIn(this RunningProgram program, string adminId = "A1", string loginName = "admin001", string customerId = "S1", string password = "123456")
        {
            // The PassKey stored in the row must be the one the password was enciphered with.
            program.Row("TJ_WisdomStore_CustomerAdminMain", new
            {
                CustomerAdminMainId = adminId,
                CustomerId = customerId,
                LoginName = loginName,
                LoginPassword = AdminPassword(password, "pk-" + adminId),
                PassKey = "pk-" + adminId,
                EnabledMark = 1
            });
            var res = program.Post("CustomerAdmin", "CustomerAdminLogin", new { LoginName = loginName, LoginPassword = password }, token: "none");
            // This is null when the answer carries no Data.
            return (JObject)res["Data"];
        }
    }
}
