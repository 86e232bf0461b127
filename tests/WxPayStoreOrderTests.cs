/*
 * Drives the WeChat Pay notice endpoints of the running service over HTTP and checks the rows they
 * leave in SQLite. Seed writes a merchant's settings, an unpaid order and its pay log. Notify
 * builds a notice the way the platform would, enciphers the transaction with Cipher, signs the
 * headers with Hmac and posts the result through Raw. Because all tests share one RunningProgram
 * through the class fixture, each test uses its own merchant and order keys: Seed's plain INSERTs
 * would fail on a repeated primary key.
 */
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using TALBEREN.Application.ToolWcfService.Tests.Support;
using Xunit;

namespace TALBEREN.Application.ToolWcfService.Tests
{
    /// <summary>
    /// The WxPayStoreOrder service (WeChat Pay notices), through the running program. WeChat Pay's stand-in signs a
    /// notice with HMAC-SHA256 under the merchant's APIv3 key and enciphers its resource with AES-CBC (key: SHA-256 of
    /// the APIv3 key, IV: MD5 of the nonce); a test builds a notice the same way.
    /// </summary>
    public class WxPayStoreOrderTests : IClassFixture<RunningProgram>
    {
        /// <summary>
        /// Seed stores this as the merchant's APIV3Key. It is the AES key source and the correct
        /// HMAC key, and a forged notice is signed with a different key.
        /// </summary>
        private const string ApiV3Key = "TESTAPIV3KEY0123456789ABCDEFGHIJ";
        private readonly RunningProgram program;

        public WxPayStoreOrderTests(RunningProgram program)
        {
            this.program = program;
        }

        private string Raw(string path, string body, WebHeaderCollection headers = null)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                if (headers != null)
                {
                    client.Headers.Add(headers);
                }
                // Extra headers are added first and the content type is set after them, so it is
                // always application/json.
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString($"http://127.0.0.1:{program.Port}/WxPayStoreOrder.svc/{path}", body);
            }
        }

        /// <summary>
        /// A NULL column comes back as DBNull.Value and a missing row as null. SQLite integers
        /// arrive as long, so tests compare against 2L or DBNull.Value.
        /// </summary>
        private object Scalar(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + program.DatabaseFile))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        private static string Cipher(string plain, string key, string nonce)
        {
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                // SHA-256 gives 32 bytes, an AES-256 key, and MD5 gives 16 bytes, one AES block
                // for the IV. Mode and padding are the Aes defaults, CBC and PKCS7.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(nonce));
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static string Hmac(string key, string message)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
            }
        }

        /// <summary>
        /// A store with its WeChat Pay settings, an unpaid mall order (in the store's and the ERP's tables) and the pay
        /// request that the order's payment opened.
        /// </summary>
        private void Seed(string mchId, string orderId, string orderNo)
        {
            // Tables get only the columns the seed needs; with CREATE IF NOT EXISTS, later tests
            // reuse them.
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_WxPayinfo (WxPayinfoId TEXT PRIMARY KEY, MchId TEXT, SecretKey TEXT, SerialNo TEXT, APIV3Key TEXT, DeleteMark INTEGER)");
            program.Sql($"INSERT INTO TJ_WisdomStore_WxPayinfo (WxPayinfoId, MchId, SecretKey, SerialNo, APIV3Key) VALUES ('W-{mchId}', '{mchId}', 'KEY', 'SERIAL', '{ApiV3Key}')");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ClientOrderToc (OrderId TEXT PRIMARY KEY, OrderNo TEXT, CustomerId TEXT, OrderState INTEGER, EnabledMark INTEGER)");
            program.Sql($"INSERT INTO TJ_WisdomStore_ClientOrderToc (OrderId, OrderNo, CustomerId, OrderState, EnabledMark) VALUES ('{orderId}', '{orderNo}', 'C-PAY', 1, 1)");
            program.Sql("CREATE TABLE IF NOT EXISTS CyteVex_Order (OrderId TEXT PRIMARY KEY, OrderNo TEXT, UserId TEXT, OrderState INTEGER, EnabledMark INTEGER, PayMark INTEGER, TotalSellPrice REAL)");
            // PayMark is left out, so it stays NULL until a verified paid notice sets it.
            program.Sql($"INSERT INTO CyteVex_Order (OrderId, OrderNo, UserId, OrderState, EnabledMark, TotalSellPrice) VALUES ('{orderId}', '{orderNo}', 'C-PAY', 1, 1, 128)");
            program.Sql("CREATE TABLE IF NOT EXISTS TJ_WisdomStore_ConsumerPayLog (PayLogId TEXT PRIMARY KEY, PayLogNo TEXT, OrderId TEXT, OrderNo TEXT, CustomerId TEXT, Amount REAL, PayMark INTEGER, CreateDate TEXT)");
            // The pay log starts at PayMark 1; the paid test expects its PayLogNo, F-{orderId}, to
            // be copied into the order's PaymentNo.
            program.Sql($"INSERT INTO TJ_WisdomStore_ConsumerPayLog (PayLogId, PayLogNo, OrderId, OrderNo, CustomerId, Amount, PayMark, CreateDate) VALUES ('PL-{orderId}', 'F-{orderId}', '{orderId}', '{orderNo}', 'C-PAY', 128, 1, '2026-01-01 10:00:00')");
        }

        /// <summary>
        /// The notice of a paid order, as WeChat Pay posts it, signed with the given key.
        /// </summary>
        private JObject Notify(string mchId, string orderNo, string tradeState, string signKey)
        {
            // The nonce is both the source of the IV and the Wechatpay-Nonce header; for order
            // number NO-PAID it is NNO-PAID.
            string nonce = "N" + orderNo;
            string resource = JsonConvert.SerializeObject(new
            {
                out_trade_no = orderNo,
                transaction_id = "42000" + orderNo,
                trade_type = "JSAPI",
                trade_state = tradeState,
                trade_state_desc = "支付成功",
                bank_type = "OTHERS",
                success_time = "2026-01-01T10:05:00+08:00",
                amount = new { total = 12800, payer_total = 12800 },
                scene_info = new { device_id = "D-1" }
            });
            // the service checks the signature of what it read back: WxPaymentModel's fields in their order
            var notice = new JObject
            {
                ["id"] = "EV-" + orderNo,
                ["create_time"] = "2026-01-01T10:05:01+08:00",
                ["event_type"] = "TRANSACTION.SUCCESS",
                ["resource_type"] = "encrypt-resource",
                ["summary"] = "支付成功",
                ["resource"] = new JObject
                {
                    ["algorithm"] = "AEAD_AES_256_GCM",
                    ["original_type"] = "transaction",
                    ["ciphertext"] = Cipher(resource, ApiV3Key, nonce),
                    ["associated_data"] = "transaction",
                    ["nonce"] = nonce
                }
            };
            // The body is serialized once with no indentation, so the signed text and the posted
            // body are exactly the same characters.
            string body = notice.ToString(Formatting.None);
            string timestamp = "1767232000";
            // The signed message is the timestamp, the nonce and the body, each followed by a
            // newline.
            var headers = new WebHeaderCollection
            {
                ["Wechatpay-Timestamp"] = timestamp,
                ["Wechatpay-Nonce"] = nonce,
                ["Wechatpay-Serial"] = "PLATFORM-" + mchId,
                ["Wechatpay-Signature"] = Hmac(signKey, timestamp + "\n" + nonce + "\n" + body + "\n")
            };
            // The merchant id goes in the path; M-NONE has no WxPayinfo row.
            return JObject.Parse(Raw("WxPayNotifyMessage/" + mchId, body, headers));
        }

        [Fact]
        public void PaidNoticeMarksThePayLogAndTheOrderPaid()
        {
            Seed("M-PAID", "O-PAID", "NO-PAID");

            var answer = Notify("M-PAID", "NO-PAID", "SUCCESS", ApiV3Key);

            Assert.Equal("SUCCESS", (string)answer["code"]);
            // A SUCCESS notice should move the pay log's PayMark from 1 to 2 and store the total
            // of 12800 as PayAmount 128, with transaction id 42000NO-PAID. It should also set
            // PaymentState 3 and the pay log's number on the order, and PayMark 1 on
            // CyteVex_Order.
            Assert.Equal(2L, Scalar("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-PAID'"));
            Assert.Equal(128.0, Convert.ToDouble(Scalar("SELECT PayAmount FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-PAID'")));
            Assert.Equal("42000NO-PAID", Scalar("SELECT TransactionId FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-PAID'"));
            Assert.Equal(3L, Scalar("SELECT PaymentState FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'O-PAID'"));
            Assert.Equal("F-O-PAID", Scalar("SELECT PaymentNo FROM TJ_WisdomStore_ClientOrderToc WHERE OrderId = 'O-PAID'"));
            Assert.Equal(1L, Scalar("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'O-PAID'"));
        }

        [Fact]
        public void NoticeWithAWrongSignatureOrAnUnknownMerchantChangesNothing()
        {
            Seed("M-FORGED", "O-FORGED", "NO-FORGED");

            // Both notices are well formed. One is signed under the wrong key and the other names
            // a merchant with no stored settings; each must be answered FAIL.
            Assert.Equal("FAIL", (string)Notify("M-FORGED", "NO-FORGED", "SUCCESS", "ANOTHERKEY")["code"]);
            Assert.Equal("FAIL", (string)Notify("M-NONE", "NO-FORGED", "SUCCESS", ApiV3Key)["code"]);
            // Neither attempt may touch the rows: the pay log keeps its seeded 1, and the PayMark
            // on CyteVex_Order stays NULL.
            Assert.Equal(1L, Scalar("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-FORGED'"));
            Assert.Equal(DBNull.Value, Scalar("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'O-FORGED'"));
        }

        [Fact]
        public void ClosedNoticeClosesThePayLogAndLeavesTheOrderUnpaid()
        {
            Seed("M-CLOSED", "O-CLOSED", "NO-CLOSED");

            // A CLOSED trade is still acknowledged with SUCCESS; the test expects only the pay log
            // to change, to PayMark 4.
            Assert.Equal("SUCCESS", (string)Notify("M-CLOSED", "NO-CLOSED", "CLOSED", ApiV3Key)["code"]);
            Assert.Equal(4L, Scalar("SELECT PayMark FROM TJ_WisdomStore_ConsumerPayLog WHERE OrderId = 'O-CLOSED'"));
            Assert.Equal(DBNull.Value, Scalar("SELECT PayMark FROM CyteVex_Order WHERE OrderId = 'O-CLOSED'"));
        }

        [Fact]
        public void EncryptAndDecryptWorkOnTheirFixedInputs()
        {
            // Encrypt takes no input and answers a JSON string. DeserializeObject<string> strips
            // the quotes before the result is compared with Cipher run on the same fixed inputs.
            string encrypted = JsonConvert.DeserializeObject<string>(Raw("Encrypt", "{}"));
            Assert.Equal(Cipher("<PRIVATE_KEY_PLACEHOLDER>", "<APIV3_KEY_PLACEHOLDER>", "asdasdasd"), encrypted);

            // Decrypt deciphers an empty text: the cipher refuses it and the error handler answers the error
            var decrypted = JObject.Parse(Raw("Decrypt", "{}"));
            // Code, with a capital C, is the error answer's field, not the lowercase code of a
            // notice answer; any nonzero value passes.
            Assert.NotEqual(0, (int)decrypted["Code"]);
        }

        [Fact]
        public void RefundNoticeIsAcknowledged()
        {
            // Only an id is sent, with no Wechatpay headers, and the notice is still acknowledged.
            var answer = JObject.Parse(Raw("WxRefundNotifyMessage", "{\"data\":{\"id\":\"EV-R1\"}}"));
            Assert.Equal("SUCCESS", (string)answer["code"]);
        }
    }
}
