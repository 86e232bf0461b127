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
        /// 账户信息：按客户ID或客户编号取 ERP 账户
        /// </summary>
        public ResultEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo request)
        {
            var res = new ResultEntity<ResGetWinAccountPLUSInfo>();
            AccountEntity account = request.UserId.IsNotEmpty()
                ? Db().FindEntity<AccountEntity>(t => t.CustomerId == request.UserId)
                : Db().FindEntity<AccountEntity>(t => t.EnCode == request.EnCode);
            if (account == null)
            {
                res.Code = Code.Sys_NoData;
                res.Msg = "账户不存在";
                return res;
            }
            var data = new ResGetWinAccountPLUSInfo();
            account.Mapper(ref data);
            res.Data = data;
            res.Code = Code.Sys_OK;
            res.Msg = "OK";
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
            res.Code = res.Data.Count > 0 ? Code.Sys_OK : Code.Sys_NoData;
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
            res.Code = Code.Sys_OK;
            res.Msg = "OK";
            return res;
        }

        private static string CommonMethodDate(DateTime? date)
        {
            return date?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";
        }
    }
}
