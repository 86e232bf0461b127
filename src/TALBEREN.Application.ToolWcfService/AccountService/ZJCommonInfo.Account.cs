using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using zbs_Client_References.IZhaoJinCommonServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 账号服务调用的公共数据（暂代：首次提交中 ZJCommonInfo 各部分里的同名成员，待这些部分加入编译后删去本文件）
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>静态数据缓存</summary>
        public static Learun.Cache.Base.IStackCache redisCache;
        /// <summary>ERP 公共服务客户端</summary>
        public static ICommon dataService;
        /// <summary>参数缓存 长期缓存（分钟）</summary>
        public static int LongDataExpireTime = Config.GetValue("LongDataExpireTime").ToInt();
        /// <summary>静态数据缓存（分钟）</summary>
        public static int StaticDataExpireTime = Config.GetValue("DataExpireTime").ToInt();
        RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJCommonInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
                client = Client;
            if (redisCache == null)
                redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
            if (dataService == null)
                dataService = new CommonClient();
        }

        /// <summary>
        /// 获取企业账号信息
        /// </summary>
        public ResEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqAccountPLUSInfo data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResGetWinAccountPLUSInfo> codeEntity = new ResEntity<ResGetWinAccountPLUSInfo>().Create();
            if (Client != null)
                client = Client;
            ReqWinAccountPLUSInfo nd = new ReqWinAccountPLUSInfo();
            if (data != null)
                data.Mapper(ref nd);
            ClientEntity user = TjCommon.GetUser(client);
            if (client != null && client.Code == EnumCode.Success)
            {
                nd.UserId = user?.CustomerId;
                nd.OnlineMark = user?.Token;
            }
            if (nd.UserId.IsEmpty() && nd.EnCode.IsEmpty())
            {
                codeEntity.Data = null;
                codeEntity.Code = EnumCode.Logic_Unauthorized;
                codeEntity.Msg = "登录状态失效，请重新登录";
                return codeEntity;
            }
            nd.Device = 34;
            nd.Time = TjCommon.Gettime("0", 6);
            nd.VerId = "1";
            nd.Sign = ValidateHelper.GetOutSign(nd.Time, nd.Device, nd.UserId, nd.VerId, nd.OnlineMark);
            var baseEntity = dataService.GetAccountPLUSInfo(nd);
            codeEntity.Data = baseEntity.Data;
            codeEntity.Code = (EnumCode)baseEntity.Code;
            codeEntity.Msg = baseEntity.Msg;
            return codeEntity;
        }

        /// <summary>
        /// 敏感词检测
        /// </summary>
        public ResValueEntity<bool> IsContains(ReqContains data, RequestHead<ClientEntity> Client = null)
        {
            var returnVal = new ResValueEntity<bool>().Create();
            if (Client != null)
                client = Client;
            returnVal.Data = false;
            if (data.Context.IsEmpty())
            {
                returnVal.Data = true;
                return returnVal;
            }
            if (!ZBS.Aliyun.AliyunApi.IsContains(data.Context))
            {
                returnVal.Code = EnumCode.失败;
                returnVal.Msg = "您提交的内容包含敏感词，请修改后重新提交";
            }
            else
            {
                returnVal.Data = true;
            }
            return returnVal;
        }

        /// <summary>
        /// 按AppId（或应用ID）获取小程序应用
        /// </summary>
        public ResEntity<APPMainEntity> GetAPPMainModel(string AppId = "", string APPMainId = "", RequestHead<ClientEntity> Client = null)
        {
            ResEntity<APPMainEntity> res = new ResEntity<APPMainEntity>().Create();
            if (Client != null)
                client = Client;
            if (AppId.IsEmpty() && APPMainId.IsEmpty())
            {
                res.Code = EnumCode._1;
                res.Msg = "请求参数不能为空！";
                return res;
            }
            var appService = new APPMainBLL().GetEntityByQuery(new { AppId = AppId, APPMainId = APPMainId, Enable = 1 }.ToJson());
            if (appService == null)
            {
                res.Code = EnumCode._1;
                res.Msg = "小程序正在加急申请中，请等待...";
                return res;
            }
            res.Data = appService;
            return res;
        }

        /// <summary>
        /// 顾客自身小程序根据CustomerId获取app信息
        /// </summary>
        public ResEntity<APPMainEntity> GetCustomerAPPMainModel(StoreBaseEntity data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<APPMainEntity> res = new ResEntity<APPMainEntity>();
            if (Client != null)
                client = Client;
            if (data.CustomerId.IsEmpty())
            {
                res.Code = EnumCode._1;
                res.Msg = "请求参数不能为空！";
                return res;
            }
            var appService = new APPMainBLL().GetEntityByQuery(new { CustomerId = data.CustomerId, Source = 1, Enable = 1 }.ToJson());
            if (appService == null)
            {
                res.Code = EnumCode._1;
                res.Msg = "小程序正在加急申请中，请等待...";
                return res;
            }
            res.Data = appService;
            return res;
        }

    
    }
}
