// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference):
// CommonClient's account, gold price and message members.
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    public partial class CommonClient
    {
        /// <summary>
        /// 账户信息：ERP 账户表（与 IZhaoJinCommonServiceReference 同一张表）
        /// </summary>
        public ResultEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo request)
        {
            // In this stub, the account is read by calling the zbs client's GetAccountPLUSInfo in
            // the same process, and its fields are copied across with Mapper. A generated WCF
            // service reference client would instead send the request over its channel to the
            // remote service.
            var account = new zbs_Client_References.IZhaoJinCommonServiceReference.CommonClient().GetAccountPLUSInfo(
                new zbs_Client_References.IZhaoJinCommonServiceReference.ReqWinAccountPLUSInfo { UserId = request.UserId, EnCode = request.EnCode });
            var res = new ResultEntity<ResGetWinAccountPLUSInfo> { Code = (EnumCode)account.Code, Msg = account.Msg };
            if (account.Data != null)
            {
                var data = new ResGetWinAccountPLUSInfo();
                account.Data.Mapper(ref data);
                res.Data = data;
            }
            return res;
        }

        /// <summary>
        /// 基础金价：ERP 金价表的每一行
        /// </summary>
        public ResultEntity<List<ResWinGoldPrice>> GetBaseGoldPrice(WcfBaseEntity request)
        {
            var res = new ResultEntity<List<ResWinGoldPrice>>();
            res.Data = Db().FindList<GoldPriceEntity>().Select(t => new ResWinGoldPrice
            {
                GoldName = t.GoldName,
                Title = t.Title,
                Price = t.Price ?? 0d,
                DateTime = CommonMethodDate(t.UpTime)
            }).ToList();
            res.Code = res.Data.Count > 0 ? EnumCode.Success : EnumCode.Fail;
            res.Msg = res.Data.Count > 0 ? "OK" : "暂无金价";
            return res;
        }

        /// <summary>
        /// 推送消息：记入 ERP 消息表
        /// </summary>
        public ResultEntity PushAppMsg(ReqPushAppMsg request)
        {
            var res = new ResultEntity();
            if (request.UserId.IsEmpty())
            {
                res.Code = EnumCode.参数错误;
                res.Msg = "接收人不能为空";
                return res;
            }
            Db().Insert(new AppMsgEntity { AppMsgId = Guid.NewGuid().ToString(), UserId = request.UserId, Msg = request.Msg, OrderId = request.OrderId, CreateDate = DateTime.Now });
            res.Code = EnumCode.Success;
            res.Msg = "OK";
            return res;
        }

        private static string CommonMethodDate(DateTime? date)
        {
            return date?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";
        }
    }
}
