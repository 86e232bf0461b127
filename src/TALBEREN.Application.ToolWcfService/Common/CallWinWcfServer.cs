using System.Collections.Generic;

namespace TALBEREN.Application.ToolWcfService.Common
{
    /// <summary>
    /// 外部接口调用的数据结构
    /// </summary>
    public static class CallWinWcfServer
    {
    }

    /// <summary>
    /// 顺丰路由查询结果
    /// </summary>
    public class ApiResultData
    {
        /// <summary>
        /// 业务数据
        /// </summary>
        public ApiMsgData msgData { get; set; }
    }

    /// <summary>
    /// 顺丰路由查询业务数据
    /// </summary>
    public class ApiMsgData
    {
        /// <summary>
        /// 各运单的路由
        /// </summary>
        public List<ApiRouteResp> routeResps { get; set; }
    }

    /// <summary>
    /// 一个运单的路由
    /// </summary>
    public class ApiRouteResp
    {
        /// <summary>
        /// 运单号
        /// </summary>
        public string mailNo { get; set; }

        /// <summary>
        /// 路由节点
        /// </summary>
        public List<ApiRoute> routes { get; set; }
    }

    /// <summary>
    /// 路由节点
    /// </summary>
    public class ApiRoute
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string acceptTime { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 操作码（8000 已签收）
        /// </summary>
        public string opCode { get; set; }
    }
}
