using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using ZBS.Aliyun;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家通用接口：缓存、调用者身份（客户服务所用部分；第一次提交中另见 Application/.../ZJDateInfo.cs）
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>静态数据缓存</summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary> 参数缓存  长期缓存</summary>
        public static int LongDataExpireTime = Config.GetValue("LongDataExpireTime").ToIntOrNull() ?? 5;
        /// <summary> 静态数据缓存时长</summary>
        public static int StaticDataExpireTime = Config.GetValue("StaticDataExpireTime").ToIntOrNull() ?? 5;
        RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJCommonInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
                client = Client;
        }

        // 以下成员抄自第一次提交的 ZJCommonInfo 其他部分（那些部分所在文件尚未编入）：
        // IsContains：DataInterface/202012/TALBEREN.Application.ToolWcfService/ZJCommonInfo.cs
        // GetCustomerAPPMainModel：TALBEREN_ToolService/Code_Web/TALBEREN.Application.ToolWcfService/ZJCommonInfo.cs
        // TransActiveChannel：___/TALBEREN.Application.ToolWcfService/ZJCommonInfo.cs

        /// <summary>
        ///  敏感词检测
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
        /// 顾客自身小程序根据CustomerId获取app信息（主要用于租赁顾客助手）
        /// AppId这里其实是AppId_Secret组合
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<APPMainEntity> GetCustomerAPPMainModel(StoreBaseEntity data, RequestHead<ClientEntity> Client = null)
        {
            //获取顶级主体
            ResEntity<APPMainEntity> res = new ResEntity<APPMainEntity>();
            //登录信息赋值
            if (Client != null)
            {
                client = Client;
            }

            try
            {
                if (data.CustomerId.IsEmpty())
                {
                    res.Code = EnumCode._1;
                    res.Msg = "请求参数不能为空！";
                    res.Data = null;
                    return res;
                }
                string lock_key = data.CustomerId;

                lock (lock_key)
                {
                    #region 避免并发
                    string lockKey2 = $"ToolWcfService_ZJCommonInfo_CustomerId_{lock_key}";
                    if (redisCache.GetCache<string>(lockKey2).IsNotEmpty())
                    {
                        Thread.Sleep(60);
                    }
                    else
                    {
                        redisCache.WriteCache<string>(lock_key, lockKey2, DateTime.Now.AddMinutes(LongDataExpireTime));

                    }
                    string cachekey = $"ToolWcfService_ZJCommonInfo_GetCustomerAPPMainModel_{lock_key}";
                    var appResult = redisCache.GetCache<APPMainEntity>(cachekey);
                    if (appResult != null)
                    {
                        res.Data = appResult;
                    }
                    else
                    {
                        var appService = new APPMainBLL().GetEntityByQuery(new { CustomerId = data.CustomerId, Source = 1, Enable = 1 }.ToJson());
                        //条件顾客自身小程序（取会员小程序模块）
                        if (appService.IsEmpty())
                        {
                            res.Code = EnumCode._1;
                            res.Msg = "小程序正在加急申请中，请等待...";
                            return res;
                        }
                        res.Data = appService;
                        redisCache.WriteCache<APPMainEntity>(appService, cachekey, DateTime.Now.AddMinutes(StaticDataExpireTime));

                    }

                    #endregion

                }
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;

        }

        /// <summary>
        /// 同步频道活动数据
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity TransActiveChannel(RequestHead<ClientEntity> Client = null)
        {
            ResEntity res = new ResEntity().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity currUser = TjCommon.GetUser(client);
                var storeActiveChannelsBLL = new StoreActiveChannelsBLL();
                var storeChannelDetailsBLL = new StoreChannelDetailsBLL();
                List<ActiveChannelsEntity> ActiveChannels = storeActiveChannelsBLL.GetEntitiesByQuery(new { CategoryId = 1, CustomerId = currUser.CustomerId }.ToJson()).ToList();
                if (!ActiveChannels.IsNotEmptyList())
                {
                    res.Code = EnumCode.Defeate;
                    res.Msg = "频道活动数据异常！";
                    return res;
                }
                List<string> ActiveChannelIds = ActiveChannels.Select(t => t.ActiveChannelId).Distinct().ToList();
                List<ChannelDetailsEntity> ChannelDetails = storeChannelDetailsBLL.GetEntitiesByQuery(new { CategoryId = 1, ActiveChannelIds = string.Join(",", ActiveChannelIds) }.ToJson()).ToList();
                if (!ChannelDetails.IsNotEmptyList())
                {
                    ChannelDetails = new List<ChannelDetailsEntity>();
                }
                List<ActiveChannelsEntity> newActiveChannels = new List<ActiveChannelsEntity>();
                //查询是否有智家数据，有则补充
                ActiveChannelsEntity newActiveChannel = new ActiveChannelsEntity();
                List<ChannelDetailsEntity> newChannelDetailsEntities = new List<ChannelDetailsEntity>();
                ChannelDetailsEntity newChannelDetailsEntity = new ChannelDetailsEntity();
                foreach (var item in ActiveChannels)
                {
                    if (!item.CustomerId.IsNotEmpty())
                    {
                        CommonMethod.Mapper(item, ref newActiveChannel);
                        newActiveChannel.ActiveChannelId = Guid.NewGuid().ToString();
                        newActiveChannel.CustomerId = currUser.CustomerId;
                        newActiveChannel.CategoryId = 11;
                        newActiveChannel.CreateDate = DateTime.Now;
                        newActiveChannel.CreateUserId = currUser.CustomerId;
                        newActiveChannel.CreateUserName = currUser.CustomerEnCode;
                        var thisChannelDetails = ChannelDetails.Where(t => t.ActiveChannelId == item.ActiveChannelId && t.ActiveCategoryId == 1);
                        if (thisChannelDetails.IsNotEmptyList())
                        {
                            foreach (var sitem in thisChannelDetails)
                            {
                                CommonMethod.Mapper(sitem, ref newChannelDetailsEntity);
                                newChannelDetailsEntity.ActiveChannelId = newActiveChannel.ActiveChannelId;
                                newChannelDetailsEntity.ChannelDetailId = Guid.NewGuid().ToString();
                                newChannelDetailsEntity.ActiveCategoryId = 11;
                                newChannelDetailsEntity.CreateDate = DateTime.Now;
                                newChannelDetailsEntity.CreateUserId = currUser.CustomerId;
                                newChannelDetailsEntity.CreateUserName = currUser.CustomerEnCode;
                                newChannelDetailsEntities.Add(newChannelDetailsEntity);
                                newChannelDetailsEntity = new ChannelDetailsEntity();
                            }
                        }
                        newActiveChannels.Add(newActiveChannel);
                        newActiveChannel = new ActiveChannelsEntity();
                    }
                }
                storeActiveChannelsBLL.SaveModel("", null, null, newChannelDetailsEntities, null, newActiveChannels);
                res.Code = EnumCode.Success;
                res.Msg = "频道活动同步完成！";
                return res;
            }
            catch (Exception ex)
            {
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, "client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
            return res;
        }
    }
}
