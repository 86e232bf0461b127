using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using ZBS.Aliyun;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// ConsumerService 用到的部分：构造、顾问列表、会员标签颜色与系统标签、敏感词、会员信息。
    /// 第一版的这些成员在 ZJDateInfo.cs、Code_Web/ZJCommonInfo.cs、ZJCommonInfoService.cs、DataInterface/202012/ZJCommonInfo.cs，
    /// 它们要整个 ERP 与皮肤体系才能编译，尚在构建之外；它们加入构建时删去本部分。
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>静态数据缓存</summary>
        public static Learun.Cache.Base.IStackCache redisCache;
        /// <summary>静态数据缓存时长（分钟）</summary>
        public static int StaticDataExpireTime = Config.GetValue("DataExpireTime").ToInt();
        RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJCommonInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
                client = Client;
            if (redisCache == null)
            {
                redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
            }
        }

        /// <summary>
        /// 门店顾问列表
        /// </summary>
        public List<ResCustomerClerkModel> GetResCustomerClerkList(ReqConsumerModel data = null, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null) client = Client;
            var user = TjCommon.GetUser(client);
            return new ClientCustomerClerkBLL().GetWcfPageList(null, new { CustomerId = user.CustomerId }.ToJson()).ToList();
        }

        /// <summary>
        /// 门店会员标签及颜色
        /// </summary>
        public List<NormalTag> GetConsumerTagColorList(ReqConsumerModel data = null, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null) client = Client;
            var user = TjCommon.GetUser(client);
            var names = new ConsumerTagMainBLL().GetList(new { customerId = user.CustomerId, systemMark = 0 }.ToJson()).Select(t => t.TagMainName).ToList();
            return ConvertMethod.GetConsumerTagColorList(names);
        }

        /// <summary>
        /// 系统会员标签
        /// </summary>
        public List<ConsumerTagMainEntity> GetSysConsumerTagList()
        {
            return new ConsumerTagMainBLL().GetList(new { systemMark = 1 }.ToJson()).ToList();
        }

        /// <summary>
        ///  敏感词检测（第一版 DataInterface/202012/ZJCommonInfo.cs）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResValueEntity<bool> IsContains(ReqContains data, RequestHead<ClientEntity> Client = null)
        {
            var returnVal = new ResValueEntity<bool>().Create();
            if (Client != null)
            {
                client = Client;
            }
            returnVal.Data = false;
            try
            {
                if (data.Context.IsEmpty())
                {
                    returnVal.Code = EnumCode.成功;
                    returnVal.Data = true;
                    return returnVal;
                }

                bool b = AliyunApi.IsContains(data.Context);
                if (!b)
                {
                    returnVal.Code = EnumCode.失败;
                    returnVal.Msg = "您提交的内容包含敏感词，请修改后重新提交";
                }
                else
                {
                    returnVal.Data = true;
                }
            }
            catch (Exception ex)
            {
                returnVal.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return returnVal;
        }

        /// <summary>
        /// 会员信息：按微信唯一标识取会员，没有时建会员
        /// </summary>
        public ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResEntity<ResConsumerMainModel>().Create();
            if (Client != null) client = Client;
            if (data.UniqueId.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "请先完成微信授权!";
                return res;
            }
            var user = TjCommon.GetUser(client);
            var bll = new ClientConsumerMainBLL();
            var consumer = bll.GetEntityByQuery(new { OpenId = data.UniqueId, CustomerId = user.CustomerId }.ToJson());
            if (consumer == null)
            {
                consumer = new ClientConsumerMainEntity { CustomerId = user.CustomerId, OpenId = data.UniqueId, NickName = "微信用户" };
                bll.SaveEntity("", consumer);
            }
            var model = new ResConsumerMainModel();
            consumer.Mapper(ref model);
            res.Data = model;
            res.Msg = "获取成功!";
            return res;
        }

        /// <summary>
        /// 账户信息（门店客户的钻石会员资料）：按 CustomerId/UserId、EnCode，都没有时为当前登录的客户
        /// </summary>
        public ResEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqAccountPLUSInfo data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResEntity<ResGetWinAccountPLUSInfo>().Create();
            if (Client != null) client = Client;
            var user = TjCommon.GetUser(client);
            string customerId = data?.CustomerId ?? data?.UserId;
            var dataCenter = new TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter();
            var account = customerId.IsEmpty() && (data?.EnCode).IsEmpty() ? dataCenter.GetAccountInfo(user?.CustomerId, null) : dataCenter.GetAccountInfo(customerId, data?.EnCode);
            if (account == null)
            {
                res.Data = null;
                res.Code = EnumCode.AccountNotExist;
                res.Msg = "账号不存在！";
                return res;
            }
            res.Data = new ResGetWinAccountPLUSInfo
            {
                CustomerId = account.CustomerId,
                Encode = account.EnCode,
                OnlineMark = user?.Token,
                PlusMark = account.PlusMark,
                PlusCertificateId = account.PlusCertificateId,
                PlusMallLogo = account.PlusMallLogo
            };
            return res;
        }
    }
}
