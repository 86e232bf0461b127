// Stand-in for the ERP's wallet API (CyteVex, POST {CyteVexWalletApiUrl}/api/Wallet/OperateWallet): checks the
// request's signature (MD5 of TxtCode + Data with the time stamp put in at 10 + key), decrypts its data, does the
// business named by TxtCode on its own table in the SQLite database, and answers signed and encrypted as the real API.
// Business: ZJW1008, the wallet's balance changes of a customer in a time range (and of one ChangeAction), exported
// as a sheet to the storage stand-in; the answer's Data is the file's address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Aliyun;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyteVex.WalletApi
{
    /// <summary>
    /// 钱包接口
    /// </summary>
    public class WalletApi
    {
        private static string Key { get { return Config.GetValue("CyteVexWalletKey"); } }

        private static string RsaKey { get { return Config.GetValue("CyteVexWalletRsaKey"); } }

        /// <summary>
        /// 应答一个请求
        /// </summary>
        /// <param name="path">请求路径</param>
        /// <param name="request">请求 JSON</param>
        public string Answer(string path, string request)
        {
            if (!path.EndsWith("/api/Wallet/OperateWallet", StringComparison.OrdinalIgnoreCase))
            {
                return Fail("404", "接口不存在");
            }
            var req = JObject.Parse(request);
            string txtCode = (string)req["TxtCode"], timestamp = (string)req["Timestamp"], data = (string)req["Data"];
            if (txtCode == null || timestamp == null || data == null || data.Length < 10
                || !string.Equals(Md5(txtCode + data.Insert(10, timestamp) + Key), (string)req["Auth"], StringComparison.OrdinalIgnoreCase))
            {
                return Fail("1003", "验签失败");
            }
            var business = JObject.Parse(DESEncrypt.PublicKeyDecrypt(RsaKey, HttpUtility.UrlDecode(data, Encoding.UTF8)));
            object result;
            switch (txtCode)
            {
                case "ZJW1008":
                    result = BalanceLogExport(business);
                    break;
                default:
                    return Fail("1001", "不支持的业务：" + txtCode);
            }
            string answerTime = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds).ToString();
            string answerData = HttpUtility.UrlEncode(DESEncrypt.EncrytByPublic(RsaKey, JsonConvert.SerializeObject(result)), Encoding.UTF8);
            return JsonConvert.SerializeObject(new
            {
                ResultCode = "0",
                ErrorMsg = "",
                ResultData = new
                {
                    TxtCode = txtCode,
                    Timestamp = answerTime,
                    Auth = Md5(txtCode + answerData.Insert(10, answerTime) + Key),
                    Data = answerData,
                }
            });
        }

        /// <summary>
        /// 钱包流水明细导出
        /// </summary>
        private object BalanceLogExport(JObject business)
        {
            string customerId = (string)business["CustomerId"];
            int? changeAction = (int?)business["ChangeAction"];
            DateTime? start = ((string)business["StartDate"]).ToDateOrNull();
            DateTime? end = ((string)business["EndDate"]).ToDateOrNull();
            var rows = new RepositoryFactory().BaseRepository("WisdomStore").FindList<WalletBalanceLogEntity>(t =>
                    t.CustomerId == customerId
                    && (changeAction == null || t.ChangeAction == changeAction)
                    && (start == null || t.CreateDate >= start)
                    && (end == null || t.CreateDate <= end))
                .OrderBy(t => t.CreateDate).ToList();
            if (rows.Count == 0)
            {
                return new { Code = 2, Msg = "暂无记录" };
            }
            var config = new ExcelConfig
            {
                Title = "钱包流水明细",
                ColumnEntity = new List<ColumnModel>
                {
                    new ColumnModel { Column = "CreateDate", ExcelColumn = "时间" },
                    new ColumnModel { Column = "ChangeAction", ExcelColumn = "变动类型" },
                    new ColumnModel { Column = "ChangeAmount", ExcelColumn = "变动金额" },
                    new ColumnModel { Column = "Balance", ExcelColumn = "余额" },
                    new ColumnModel { Column = "Remark", ExcelColumn = "备注" },
                }
            };
            using (var ms = ExcelHelper.ExportMemoryStream(DataHelper.ListToDataTable(rows), config))
            {
                var put = AliOssCode.PutObject(new AliOssStream { stream = ms, ext = ".xls" }, "CyteVexWallet/" + customerId, "WalletDetail_" + DateTime.Now.ToString("yyMMddHHmmssfff"));
                return new { Code = 0, Msg = "获取成功", Data = put.url, RecordCount = rows.Count };
            }
        }

        private static string Fail(string code, string msg)
        {
            return JsonConvert.SerializeObject(new { ResultCode = code, ErrorMsg = msg, ResultData = (object)null });
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }
    }
}
