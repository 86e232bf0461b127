// Stand-in for WeChatThirdPartyService.WXPayment (the WeChat Pay v3 client): WXPaymentService. Nothing leaves the
// machine: orders and refunds are kept in the program's SQLite database (WxPay_StandIn_Order, WxPay_StandIn_Refund).
// An order placed here stays NOTPAY; it answers paid only after a test itself sets its trade_state to SUCCESS.
// The platform's certificate and the AES-GCM cipher are not available: a notice is signed with HMAC-SHA256 under the
// merchant's APIv3 key (Base64), and its resource is enciphered with AES-256-CBC under the SHA-256 of the APIv3 key, the IV being
// the MD5 of the nonce (Base64).
using Learun.DataBase.Repository;
using Learun.Util.WXPayment;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace WeChatThirdPartyService.WXPayment
{
    /// <summary>
    /// 微信支付
    /// </summary>
    public class WXPaymentService : IWXPayment
    {
        private static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 平台证书列表：微信支付 /v3/certificates 的应答正文（JSON 文本）
        /// </summary>
        public object Certificates(WXPayModel model)
        {
            // No certificate is included: each entry gives only a serial made from the merchant id
            // and dates running five years from today, whereas the real /v3/certificates answer
            // carries each certificate enciphered.
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                data = new[]
                {
                    new
                    {
                        serial_no = "PLATFORM-" + model.MerchantId,
                        merchant_serial_no = model.SerialNo,
                        effective_time = DateTime.Today.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                        expire_time = DateTime.Today.AddYears(5).ToString("yyyy-MM-ddTHH:mm:sszzz")
                    }
                }
            });
        }

        public WxPayPlaceOrderOutput PlaceOrder(WxPayPlaceOrderInput input)
        {
            if (string.IsNullOrEmpty(input.MerchantId) || string.IsNullOrEmpty(input.OutTradeNo) || input.AountTotal <= 0)
            {
                return new WxPayPlaceOrderOutput { code = "PARAM_ERROR", message = "商户号、商户订单号和金额不能为空" };
            }
            var db = Db();
            var order = db.FindEntity<WxPayStandInOrderEntity>(input.OutTradeNo);
            if (order == null)
            {
                order = new WxPayStandInOrderEntity
                {
                    out_trade_no = input.OutTradeNo,
                    mchid = input.MerchantId,
                    appid = input.AppId,
                    openid = input.OpenId,
                    description = input.Description,
                    total = input.AountTotal,
                    prepay_id = "wx" + Guid.NewGuid().ToString("N"),
                    trade_state = "NOTPAY",
                    trade_state_desc = "未支付",
                    time_expire = input.TimeExpire
                };
                db.Insert(order);
            }
            else if (order.trade_state != "NOTPAY")
            {
                return new WxPayPlaceOrderOutput { code = "ORDER_" + order.trade_state, message = "订单状态为" + order.trade_state };
            }
            string timeStamp = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            string nonce = Guid.NewGuid().ToString("N");
            string package = "prepay_id=" + order.prepay_id;
            // paySign is an HMAC-SHA256 of the four-line message keyed by the PrivateKey text,
            // though signType says RSA; WeChat Pay signs the same message with RSA over SHA-256
            // under the merchant's private key.
            return new WxPayPlaceOrderOutput
            {
                prepay_id = order.prepay_id,
                appId = order.appid,
                timeStamp = timeStamp,
                nonceStr = nonce,
                package = package,
                signType = "RSA",
                paySign = Hmac(input.PrivateKey ?? "", order.appid + "\n" + timeStamp + "\n" + nonce + "\n" + package + "\n")
            };
        }

        public Task<QueryWxPayOrderOutput> QueryOrder(QueryWxPayOrderInput input)
        {
            var db = Db();
            // No payment is made here, so transaction_id is filled only by a test; until then a
            // lookup with OrderType 1 finds nothing.
            WxPayStandInOrderEntity order = (input.OrderType ?? 0) == 1
                ? db.FindList<WxPayStandInOrderEntity>(t => t.transaction_id == input.OrderNo).FirstOrDefault()
                : db.FindEntity<WxPayStandInOrderEntity>(input.OrderNo ?? "");
            if (order == null || order.mchid != input.MerchantId)
            {
                return Task.FromResult(new QueryWxPayOrderOutput { code = "ORDER_NOT_EXIST", message = "订单不存在" });
            }
            // A paid order reports the fixed bank_type OTHERS rather than the payer's bank.
            return Task.FromResult(new QueryWxPayOrderOutput
            {
                appid = order.appid,
                mchid = order.mchid,
                out_trade_no = order.out_trade_no,
                transaction_id = order.transaction_id,
                trade_type = "JSAPI",
                trade_state = order.trade_state,
                trade_state_desc = order.trade_state_desc,
                bank_type = order.trade_state == "SUCCESS" ? "OTHERS" : null,
                success_time = order.success_time,
                payer = new WxPayPayer { openid = order.openid },
                amount = new WxPayAmount { total = order.total, payer_total = order.trade_state == "SUCCESS" ? order.total : 0, currency = "CNY" }
            });
        }

        public Task CloseOrder(CloseWxPayOrderInput input)
        {
            var db = Db();
            var order = db.FindEntity<WxPayStandInOrderEntity>(input.OrderNo ?? "");
            if (order != null && order.mchid == input.MerchantId && order.trade_state == "NOTPAY")
            {
                order.trade_state = "CLOSED";
                order.trade_state_desc = "已关闭";
                db.Update(order);
            }
            return Task.FromResult(0);
        }

        public Task<WxPayRefundOutput> Refund(WxPayRefundInput input)
        {
            var db = Db();
            var order = db.FindEntity<WxPayStandInOrderEntity>(input.out_trade_no ?? "");
            if (order == null || order.mchid != input.MerchantId)
            {
                return Task.FromResult(new WxPayRefundOutput { code = "RESOURCE_NOT_EXISTS", message = "订单不存在" });
            }
            if (order.trade_state != "SUCCESS" && order.trade_state != "REFUND")
            {
                return Task.FromResult(new WxPayRefundOutput { code = "INVALID_REQUEST", message = "订单未支付" });
            }
            int refunded = db.FindList<WxPayStandInRefundEntity>(t => t.out_trade_no == order.out_trade_no).Sum(t => t.refund);
            if (input.refund <= 0 || refunded + input.refund > order.total)
            {
                return Task.FromResult(new WxPayRefundOutput { code = "INVALID_REQUEST", message = "退款金额超过可退金额" });
            }
            if (string.IsNullOrEmpty(input.out_refund_no) || db.FindEntity<WxPayStandInRefundEntity>(input.out_refund_no) != null)
            {
                return Task.FromResult(new WxPayRefundOutput { code = "INVALID_REQUEST", message = "商户退款单号为空或已使用" });
            }
            var refund = new WxPayStandInRefundEntity
            {
                out_refund_no = input.out_refund_no,
                refund_id = "50" + Guid.NewGuid().ToString("N").Substring(0, 20),
                mchid = order.mchid,
                out_trade_no = order.out_trade_no,
                reason = input.reason,
                refund = input.refund,
                total = order.total,
                status = "PROCESSING",
                create_time = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
            };
            // The refund is stored as PROCESSING and nothing in this class moves it to SUCCESS,
            // whereas WeChat Pay completes a refund later.
            db.Insert(refund);
            order.trade_state = "REFUND";
            order.trade_state_desc = "转入退款";
            db.Update(order);
            return Task.FromResult(ToOutput<WxPayRefundOutput>(refund));
        }

        public Task<QueryRefundOutput> QueryRefund(QueryWxPayRefundInput input)
        {
            var refund = Db().FindEntity<WxPayStandInRefundEntity>(input.out_refund_no ?? "");
            if (refund == null || refund.mchid != input.MerchantId)
            {
                return Task.FromResult(new QueryRefundOutput { code = "RESOURCE_NOT_EXISTS", message = "退款单不存在" });
            }
            return Task.FromResult(ToOutput<QueryRefundOutput>(refund));
        }

        public Task<bool> NotifySign(WXPayModel model, string message, string serial, string signature)
        {
            // The serial argument is not used: no certificate is chosen by it.
            bool valid = !string.IsNullOrEmpty(model.APIV3Key) && !string.IsNullOrEmpty(signature)
                && Hmac(model.APIV3Key, message) == signature;
            return Task.FromResult(valid);
        }

        public string AesGcmDecrypt(AesGcmDecryptInput input)
        {
            using (var aes = Cipher(input))
            using (var decryptor = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(input.Ciphertext ?? "");
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string AesGcmEncrypt(AesGcmDecryptInput input)
        {
            using (var aes = Cipher(input))
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(input.Ciphertext ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static T ToOutput<T>(WxPayStandInRefundEntity refund) where T : WxPayRefundOutput, new()
        {
            return new T
            {
                refund_id = refund.refund_id,
                out_refund_no = refund.out_refund_no,
                out_trade_no = refund.out_trade_no,
                status = refund.status,
                create_time = refund.create_time,
                refund = refund.refund,
                total = refund.total
            };
        }

        private static Aes Cipher(AesGcmDecryptInput input)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(input.APIV3Key ?? ""));
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(input.Nonce ?? ""));
            }
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        private static string Hmac(string key, string message)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message ?? "")));
            }
        }
    }
}
