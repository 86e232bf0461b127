// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP common API's WCF service reference):
// ICommon and CommonClient, answering from the ERP's own tables (ERP_GoldPrice, ERP_Account, ERP_AppMsg) in the
// program's SQLite database. It sits beside the product because its answers carry the product's EnumCode and models.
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
    /// ERP 账号
    /// </summary>
    [Table("ERP_Account")]
    public class ErpAccountEntity
    {
        /// <summary>账号主键</summary>
        [Key]
        public string UserId { get; set; }
        /// <summary>编码</summary>
        public string EnCode { get; set; }
        /// <summary>名称</summary>
        public string AccountName { get; set; }
        /// <summary>PLUS 标记</summary>
        public int? PlusMark { get; set; }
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
    /// ERP 公共接口
    /// </summary>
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
            var account = Db().FindList<ErpAccountEntity>(t => true).FirstOrDefault(t => (data.UserId.IsNotEmpty() && t.UserId == data.UserId) || (data.EnCode.IsNotEmpty() && t.EnCode == data.EnCode));
            if (account == null)
            {
                res.Code = Code.Fail;
                res.Msg = "无该账号";
                return res;
            }
            res.Data = new ResGetWinAccountPLUSInfo { UserId = account.UserId, EnCode = account.EnCode, AccountName = account.AccountName, PlusMark = account.PlusMark ?? 0 };
            res.Code = Code.Sys_OK;
            res.Msg = "获取成功";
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
