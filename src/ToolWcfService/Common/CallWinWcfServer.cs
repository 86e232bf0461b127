using System.Collections.Generic;

namespace TALBEREN.Application.ToolWcfService.Common
{
    /// <summary>
    /// 外部接口调用
    /// </summary>
    public static class CallWinWcfServer
    {
    }

    /// <summary>
    /// 顺丰接口返回
    /// </summary>
    public class ApiResultData
    {
        /// <summary>
        /// 数据
        /// </summary>
        public MsgData msgData { get; set; }
    }

    /// <summary>
    /// 顺丰路由数据
    /// </summary>
    public class MsgData
    {
        /// <summary>
        /// 运单路由
        /// </summary>
        public List<RouteResp> routeResps { get; set; }
    }

    /// <summary>
    /// 运单路由
    /// </summary>
    public class RouteResp
    {
        /// <summary>
        /// 运单号
        /// </summary>
        public string mailNo { get; set; }

        /// <summary>
        /// 路由
        /// </summary>
        public List<Route> routes { get; set; }
    }

    /// <summary>
    /// 路由节点
    /// </summary>
    public class Route
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string acceptTime { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 操作码
        /// </summary>
        public string opCode { get; set; }
    }
}
