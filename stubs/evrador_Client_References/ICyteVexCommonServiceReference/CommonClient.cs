// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference.CommonClient (the ERP's common API client):
// answers from the ERP's own tables (Erp_*) in the program's database.
using System;
using System.Linq;
using Learun.DataBase.Repository;
using Learun.Util;
using TALBEREN.Application.ToolEntity;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP公共接口客户端
    /// </summary>
    public partial class CommonClient : ICommon
    {
        private IRepository db => new RepositoryFactory().BaseRepository("WisdomStore");

        /// <summary>
        /// 账号PLUS会员信息（按客户ID或客户编号）
        /// </summary>
        public WcfResultEntityOf<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo data)
        {
            // 与 IZhaoJinCommonServiceReference 同一张 ERP 账号表
            var row = new zbs_Client_References.IZhaoJinCommonServiceReference.CommonClient().GetAccountPLUSInfo(new zbs_Client_References.IZhaoJinCommonServiceReference.ReqWinAccountPLUSInfo { UserId = data.UserId, EnCode = data.EnCode });
            if (row.Data == null)
                return new WcfResultEntityOf<ResGetWinAccountPLUSInfo> { Code = EnumCode.数据为空, Msg = row.Msg };
            var a = row.Data;
            var info = new ResGetWinAccountPLUSInfo { CustomerId = a.CustomerId, EnCode = a.Encode, Encode = a.Encode, OnlineMark = a.OnlineMark, LicenseCheckMark = a.LicenseCheckMark, PlusTestMark = a.PlusTestMark, PlusMark = a.PlusMark, PFPlusShowGoldWeightMark = a.PFPlusShowGoldWeightMark };
            return new WcfResultEntityOf<ResGetWinAccountPLUSInfo> { Code = EnumCode.Success, Msg = "请求成功", Data = info, RecordCount = 1 };
        }

        /// <summary>
        /// 基础金价（ERP当前的各类料价）
        /// </summary>
        public WcfResultEntityOf<ResWinGoldPrice[]> GetBaseGoldPrice(WcfBaseEntity data)
        {
            var list = db.FindList<ErpGoldPriceEntity>().Select(t => new ResWinGoldPrice
            {
                GoldName = t.GoldName,
                Title = t.Title,
                Price = t.Price,
                DateTime = t.UpTime?.ToString("yyyy-MM-dd HH:mm:ss")
            }).ToArray();
            return new WcfResultEntityOf<ResWinGoldPrice[]> { Code = EnumCode.Success, Msg = "请求成功", Data = list, RecordCount = list.Length };
        }

        /// <summary>
        /// 推送APP消息（记入消息表）
        /// </summary>
        public WcfResultEntityOf<string> PushAppMsg(ReqPushAppMsg data)
        {
            if (string.IsNullOrEmpty(data.UserId))
                return new WcfResultEntityOf<string> { Code = EnumCode.传参错误, Msg = "接收人为空" };
            var msg = new ErpAppMsgEntity { MsgId = Guid.NewGuid().ToString(), UserId = data.UserId, Msg = data.Msg, CreateDate = DateTime.Now };
            db.Insert(msg);
            return new WcfResultEntityOf<string> { Code = EnumCode.Success, Msg = "推送成功", Data = msg.MsgId, RecordCount = 1 };
        }
    }
}
