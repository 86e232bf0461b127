// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP common API's WCF service reference):
// ICommon and CommonClient, answering from the ERP's own tables (ERP_GoldPrice, ERP_AppMsg) in the program's SQLite
// database; the account look-up is that of zbs_Client_References.IZhaoJinCommonServiceReference (the same ERP). It sits beside the product because its answers carry the product's EnumCode and models.
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 接口返回码
    /// </summary>
    public static class Code
    {
        /// <summary>成功</summary>
        public const EnumCode Sys_OK = EnumCode.Success;
        /// <summary>成功</summary>
        public const EnumCode Success = EnumCode.Success;
        /// <summary>失败</summary>
        public const EnumCode Fail = EnumCode.Fail;
    }

    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class WcfResultEntity<T>
    {
        /// <summary>返回码</summary>
        public EnumCode Code { get; set; }
        /// <summary>返回信息</summary>
        public string Msg { get; set; }
        /// <summary>返回数据</summary>
        public T Data { get; set; }
    }

    /// <summary>
    /// ERP 金价
    /// </summary>
    [Table("ERP_GoldPrice")]
    public class ErpGoldPriceEntity
    {
        /// <summary>金料名称（BaseAU、AU750、BasePT、BasePT999、BaseAG、BasePD）</summary>
        [Key]
        public string GoldName { get; set; }
        /// <summary>标题</summary>
        public string Title { get; set; }
        /// <summary>价格</summary>
        public double? Price { get; set; }
        /// <summary>更新时间</summary>
        public DateTime? UpTime { get; set; }
    }

    /// <summary>
    /// ERP 推送的 APP 消息
    /// </summary>
    [Table("ERP_AppMsg")]
    public class ErpAppMsgEntity
    {
        /// <summary>主键</summary>
        [Key]
        public string AppMsgId { get; set; }
        /// <summary>接收账号</summary>
        public string UserId { get; set; }
        /// <summary>消息</summary>
        public string Msg { get; set; }
        /// <summary>时间</summary>
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// ERP 账号信息（与 zbs_Client_References.IZhaoJinCommonServiceReference 的同一数据契约）
    /// </summary>
    public class ResGetWinAccountPLUSInfo : zbs_Client_References.IZhaoJinCommonServiceReference.ResGetWinAccountPLUSInfo
    {
    }

    /// <summary>
    /// ERP 账号信息请求（与 zbs_Client_References.IZhaoJinCommonServiceReference 的同一数据契约）
    /// </summary>
    public class ReqWinAccountPLUSInfo : zbs_Client_References.IZhaoJinCommonServiceReference.ReqWinAccountPLUSInfo
    {
    }

    /// <summary>
    /// ERP 公共接口
    public interface ICommon
    {
        /// <summary>基础金价</summary>
        WcfResultEntity<ResWinGoldPrice[]> GetBaseGoldPrice(WcfBaseEntity data);
        /// <summary>推送 APP 消息</summary>
        WcfResultEntity<string> PushAppMsg(ReqPushAppMsg data);
        /// <summary>账号信息</summary>
        WcfResultEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo data);
    }

    /// <summary>
    /// ERP 公共接口客户端
    /// </summary>
    public partial class CommonClient : ICommon
    {
        private static IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        public WcfResultEntity<ResWinGoldPrice[]> GetBaseGoldPrice(WcfBaseEntity data)
        {
            var res = new WcfResultEntity<ResWinGoldPrice[]>();
            if (data == null || data.Sign.IsEmpty())
            {
                res.Code = Code.Fail;
                res.Msg = "签名错误";
                return res;
            }
            res.Data = Db().FindList<ErpGoldPriceEntity>(t => true).Select(t => new ResWinGoldPrice
            {
                GoldName = t.GoldName,
                Title = t.Title,
                Price = t.Price ?? 0,
                DateTime = t.UpTime.HasValue ? t.UpTime.Value.ToString("yyyy-MM-dd HH:mm:ss") : ""
            }).ToArray();
            res.Code = Code.Sys_OK;
            res.Msg = "获取成功";
            return res;
        }

        public WcfResultEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqWinAccountPLUSInfo data)
        {
            var res = new WcfResultEntity<ResGetWinAccountPLUSInfo>();
            var account = new zbs_Client_References.IZhaoJinCommonServiceReference.CommonClient().GetAccountPLUSInfo(data);
            res.Code = (EnumCode)account.Code;
            res.Msg = account.Msg;
            if (account.Data != null)
            {
                var info = new ResGetWinAccountPLUSInfo();
                Extensions.Mapper(account.Data, ref info);
                res.Data = info;
            }
            return res;
        }

        public WcfResultEntity<string> PushAppMsg(ReqPushAppMsg data)
        {
            var res = new WcfResultEntity<string>();
            if (data == null || data.UserId.IsEmpty())
            {
                res.Code = Code.Fail;
                res.Msg = "接收账号不能为空";
                return res;
            }
            var entity = new ErpAppMsgEntity { AppMsgId = Guid.NewGuid().ToString(), UserId = data.UserId, Msg = data.Msg, CreateDate = DateTime.Now };
            Db().Insert(entity);
            res.Data = entity.AppMsgId;
            res.Code = Code.Sys_OK;
            res.Msg = "推送成功";
            return res;
        }
    }
}
