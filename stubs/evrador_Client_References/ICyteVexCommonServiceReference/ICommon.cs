// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): ICommon, its service contract.
namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP公共接口
    /// </summary>
    public partial interface ICommon
    {
        /// <summary>
        /// 获取账号PLUS会员信息
        /// </summary>
        WcfResultEntityOf<TALBEREN.Application.ToolEntity.ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo data);

        /// <summary>
        /// 获取基础金价
        /// </summary>
        WcfResultEntityOf<ResWinGoldPrice[]> GetBaseGoldPrice(WcfBaseEntity data);

        /// <summary>
        /// 推送APP消息
        /// </summary>
        WcfResultEntityOf<string> PushAppMsg(ReqPushAppMsg data);
    }
}
