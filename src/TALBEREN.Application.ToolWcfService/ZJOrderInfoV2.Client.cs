using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 订单接口（门店客户服务用到的部分：抄自第一次提交的 oschina/TjWcfService/bin/Debug/TjWcfService/ZJOrderInfoV2.cs，
    /// 该文件是订单、购物车的整块，尚未编入；编入时给它加上 partial，删去本文件）
    /// </summary>
    public partial class ZJOrderInfoV2
    {
        public static IStackCache redisCache;
        private RequestHead<ClientEntity> client;

        public ZJOrderInfoV2(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            if (redisCache == null)
            {
                redisCache = CacheFactory.StackCaChe();
            }
        }

        /// <summary>
        /// 客户活动优惠券
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResActivityCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResActivityCouponConfigModel>> res = new ResEntity<List<ResActivityCouponConfigModel>>().Create();
            if (Client != null)
            {
                client = Client;
            }
            if (client.Code != EnumCode.S0000)
            {
                res.Error(client);
                return res;
            }
            System.Diagnostics.Stopwatch stopWatch = CommonHelper.TimerStart();
            try
            {
                res.Msg = "获取成功!";
                var user = TjCommon.GetUser(client);
                if (data.UniqueId.IsNotEmpty() && data.ConsumerMainId.IsEmpty())
                {
                    var consumerMain = new ClientConsumerMainBLL().GetEntityByQuery(new { OpenId = data.UniqueId }.ToJson());
                    if (consumerMain.IsEmpty() || consumerMain.ConsumerMainId.IsEmpty())
                    {
                        res.Msg = "请先完成微信授权!";
                        res.Costtime = CommonHelper.TimerEnd(stopWatch);
                        res.Code = EnumCode.S1006;
                        return res;
                    }
                    data.ConsumerMainId = consumerMain?.ConsumerMainId;
                    data.DistributionType = (int)EnumWisdomStore.CouponDistributeType.ShopBuy;
                }
                var pagination = ConvertObject.ComparePage(data.Pagination);
                var list = new StoreCouponMainBLL().GetActiveCouponConfigList(new
                {
                    data.ActivityCenterId,
                    customerId = user.CustomerId,
                    data.ConsumerMainId,
                    couponConfigIds = data.CouponConfigIds.IsNotEmptyList() ? string.Join(",", data.CouponConfigIds) : "",
                    data.DistributionType,
                    data.ConditionValue,
                    data.SearchString,
                    data.EnabledMark
                }.ToJson(), pagination);
                res.Data = list.ToList();
                res.RecordCount = pagination != null ? pagination.records : res.Data.Count;
                res.Code = EnumCode.S0000;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                Utils.WriteLog("WARN", MethodBase.GetCurrentMethod().Name, ";ErrData：" + data.ToJson() + "；client:" + client.ToJson() + "；ErrMsg =" + ex.Message);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
    }
}
