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
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using ZBS.Aliyun;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家通用接口（客户服务所用部分）
    /// </summary>
    public partial class ZJCommonInfo
    {
        // 以下成员抄自第一次提交的 ZJCommonInfo 另一部分（所在文件 ___/TALBEREN.Application.ToolWcfService/ZJCommonInfo.cs
        // 要用商品列表 ZJDataInfoV2.ProductList，尚未编入）：TransActiveChannel；
        // 及 Application/TALBEREN.Application.ToolWcfService/ZJDateInfo.cs（账号、金价部分，尚未编入）的 GetAccountGoldV2SetMark。
        // 那些文件编入后删去本文件。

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
    
        public ResValueEntity<bool> GetAccountGoldV2SetMark(ReqAccountPLUSInfo data, RequestHead<ClientEntity> Client = null)
        {
            ResValueEntity<bool> ex = new ResValueEntity<bool>();
            if (Client != null)
                client = Client;
            System.Diagnostics.Stopwatch StopwatchResult = CommonHelper.TimerStart();
            try
            {
                string cacheKey = "ToolWcfService_ZJDataInfo_GetAccountGoldV2SetMark_:" + (data.CustomerId.IsEmpty() ? data.EnCode : data.CustomerId);
                bool IsCache = true;
                if (IsCache)//获取数据是否走缓存
                {
                    string cacheData = redisCache.GetCache<string>(cacheKey);
                    if (cacheData.IsNotEmpty())
                    {//有数据直接返回
                        ex.Data = cacheData.ToBool();
                        ex.Code = EnumCode.Sys_OK;
                        return ex;
                    }
                }
                var data2 = new DataCenter().GetAccountInfo(data.CustomerId, data.EnCode);
                if (data2.ShopGoldPriceV2SetMark == 1)
                {
                    if (IsCache)
                    {
                        redisCache.WriteCache(data2.ShopGoldPriceV2SetMark.ToBool().ToString(), cacheKey, DateTime.Now.AddMinutes(30));
                    }
                }
                else
                {

                    if (IsCache)
                    {
                        redisCache.WriteCache(data2.ShopGoldPriceV2SetMark.ToBool().ToString(), cacheKey, DateTime.Now.AddMinutes(10));
                    }
                }
                ex.Data = data2.ShopGoldPriceV2SetMark.ToBool();
                ex.Code = EnumCode.Sys_OK;
                ex.Msg = "获取成功！";
            }
            catch (Exception ex2)
            {
                ex.Error(new Exception(ex2.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            ex.Costtime = StopwatchResult.TimerEnd();
            return ex;
        }
    }
}
