using Learun.Util;
using System;
using System.Reflection;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家通用接口（客户服务所用部分）
    /// </summary>
    public partial class ZJCommonInfo
    {
        // 以下成员抄自第一次提交的 ZJCommonInfo 另一部分：Application/TALBEREN.Application.ToolWcfService/ZJDateInfo.cs
        // （账号、金价部分，尚未编入）的 GetAccountGoldV2SetMark；该文件编入后删去本文件。

        /// <summary>
        /// 是否开启金价V2设置（理财师自动开启）
        /// </summary>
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
