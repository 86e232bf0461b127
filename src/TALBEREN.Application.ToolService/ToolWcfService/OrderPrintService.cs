/*
 * Reads stored courier route rows for a waybill number and renders them as JSON nested the way SF
 * route responses are. It also splits free-form Chinese address text into phone, province, city,
 * county, town, recipient and detail. The two methods share no state. RevisedAddress is the parse
 * result, and ExpressRouteEntity maps rows of the Courier_ExpressRoute table.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.RegularExpressions;

namespace TALBEREN.Application.ToolService.ToolWcfService
{
    /// <summary>
    /// 快递服务（顺丰路由查询；本机从快递路由表取数）
    /// </summary>
    public static partial class OrderPrintService
    {
        /// <summary>
        /// 顺丰路由查询，返回顺丰接口格式的 JSON（无路由时为空）
        /// </summary>
        /// <param name="mailNo">运单号</param>
        /// <param name="checkPhoneNo">收件电话后四位</param>
        public static string GetSFExpInfo(string mailNo, string checkPhoneNo)
        {
            // AcceptTime is a string, so ordering is by text comparison. This matches time order
            // only for fixed-width timestamps such as yyyy-MM-dd HH:mm:ss.
            var routes = new RepositoryFactory().BaseRepository("WisdomStore").FindList<ExpressRouteEntity>(t => t.MailNo == mailNo)
                .OrderBy(t => t.AcceptTime).ToList();
            if (routes.Count == 0)
            {
                // With no rows, callers get an empty string rather than JSON with an empty routes
                // list.
                return "";
            }
            // The anonymous member names become the JSON keys msgData.routeResps[0].mailNo and
            // routes[].acceptTime/remark/opCode, so renaming them changes the output shape.
            return new
            {
                msgData = new
                {
                    routeResps = new List<object>
                    {
                        new
                        {
                            mailNo,
                            routes = routes.Select(t => new { acceptTime = t.AcceptTime, remark = t.Remark, opCode = t.OpCode }).ToList()
                        }
                    }
                }
            }.ToJson();
        }

        /// <summary>
        /// 地址文本识别：手机号、省、市、区县、乡镇街道、收件人与详细地址
        /// </summary>
        /// <param name="text">地址文本，如“张三 13800000000 浙江省杭州市西湖区文三路街道文三路100号”</param>
        public static RevisedAddress GetRevisedAddress(string text)
        {
            // Full- and half-width commas, semicolons and whitespace runs collapse to single
            // spaces, so each word becomes its own token below; null text becomes empty.
            string rest = Regex.Replace(text ?? "", @"[，,;；\s]+", " ").Trim();
            var result = new RevisedAddress();
            // The first run of 11 digits starting with 1 is taken as the phone and cut out, so its
            // digits never end up in detail or person.
            var phone = Regex.Match(rest, @"1\d{10}");
            if (phone.Success)
            {
                result.phonenum = phone.Value;
                rest = rest.Remove(phone.Index, phone.Length);
            }
            foreach (Match m in Regex.Matches(rest, @"[^\s]+"))
            {
                // Each lazy group stops at its first suffix, so "浙江省杭州市西湖区文三路街道文三路100号" yields
                // 浙江省, 杭州市, 西湖区, 文三路街道 and detail 文三路100号. A later region token overwrites earlier
                // fields.
                var parts = Regex.Match(m.Value, @"^(?<province>.*?(省|自治区))?(?<city>.*?(市|自治州|地区|盟))?(?<county>.*?(区|县|旗))?(?<town>.*?(镇|乡|街道))?(?<detail>.*)$");
                if (parts.Groups["province"].Success || parts.Groups["city"].Success || parts.Groups["county"].Success)
                {
                    if (parts.Groups["province"].Success) result.province = parts.Groups["province"].Value;
                    if (parts.Groups["city"].Success) result.city = parts.Groups["city"].Value;
                    if (parts.Groups["county"].Success) result.county = parts.Groups["county"].Value;
                    if (parts.Groups["town"].Success) result.town = parts.Groups["town"].Value;
                    if (parts.Groups["detail"].Value != "") result.detail = parts.Groups["detail"].Value;
                }
                else if ((result.province != null || result.city != null || result.county != null) && string.IsNullOrEmpty(result.detail))
                {
                    // Handles a token that follows a region token while detail is still empty, so
                    // a separate token such as "文三路100号" becomes the detail.
                    if (parts.Groups["town"].Success) result.town = parts.Groups["town"].Value;
                    if (parts.Groups["detail"].Value != "") result.detail = parts.Groups["detail"].Value;
                }
                else if (result.person == null)
                {
                    // Only the first unclassified token, for example "张三", becomes the recipient;
                    // later leftovers are dropped.
                    result.person = m.Value;
                }
            }
            // A match needs a province or city; text with only a county returns null.
            return result.province == null && result.city == null ? null : result;
        }
    }

    /// <summary>
    /// 识别出的地址
    /// </summary>
    public class RevisedAddress
    {
        /// <summary>
        /// 收件人
        /// </summary>
        public string person { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string phonenum { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public string province { get; set; }

        /// <summary>
        /// 市
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// 区县
        /// </summary>
        public string county { get; set; }

        /// <summary>
        /// 乡镇街道
        /// </summary>
        public string town { get; set; }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string detail { get; set; }
    }

    /// <summary>
    /// 快递路由
    /// </summary>
    [Table("Courier_ExpressRoute")]
    public class ExpressRouteEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ExpressRouteId { get; set; }

        /// <summary>
        /// 运单号
        /// </summary>
        public string MailNo { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string AcceptTime { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 操作码（8000 签收）
        /// </summary>
        public string OpCode { get; set; }
    }
}
