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

        /// <summary>
        /// 行业分类
        /// </summary>
        ResultEntity<ClassificationData> ClassificationData(WcfBaseEntity request);

        /// <summary>
        /// 金价
        /// </summary>
        ResultEntity<List<ResGetWinGoldPrice>> GetGoldPrice(WcfBaseEntity request);

        /// <summary>
        /// 定价设置列表（标价机制）
        /// </summary>
        ResultEntity<List<ResGetWinPriceMechanismModel>> GetPriceMechanismSetList(ReqGetPriceMechanism request);

        /// <summary>
        /// 定价设置详情（标价机制的金价加价项）
        /// </summary>
        ResultEntity<List<ResGetWinPriceMechanism>> GetPriceMechanism(ReqGetPriceMechanism request);

        /// <summary>
        /// 零售（回收）金加价列表
        /// </summary>
        ResultEntity<List<ResGetWinMailSaleRate>> GetMailSaleRateList(ReqGetWinMailSaleRateList request);

        /// <summary>
        /// 注册客户账号，返回新客户ID
        /// </summary>
        ResultEntity<ResAccountRegistrationData> AccountRegForVirtual(ReqAccountRegistrationData request);
    }
}
