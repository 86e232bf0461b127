// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference): ICommon, its contract.
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 公共接口
    /// </summary>
    public partial interface ICommon
    {
        /// <summary>
        /// 账户信息（plus）
        /// </summary>
        ResultEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo request);

        /// <summary>
        /// 基础金价
        /// </summary>
        ResultEntity<List<ResWinGoldPrice>> GetBaseGoldPrice(WcfBaseEntity request);

        /// <summary>
        /// 推送消息
        /// </summary>
        ResultEntity PushAppMsg(ReqPushAppMsg request);
    }
}
