using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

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
            var routes = new RepositoryFactory().BaseRepository("WisdomStore").FindList<ExpressRouteEntity>(t => t.MailNo == mailNo)
                .OrderBy(t => t.AcceptTime).ToList();
            if (routes.Count == 0)
            {
                return "";
            }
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
