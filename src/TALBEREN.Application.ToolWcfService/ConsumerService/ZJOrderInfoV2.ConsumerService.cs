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
    /// 订单接口：ConsumerService 用到的优惠券部分（第一版 oschina/.../ZJOrderInfoV2.cs 的同名成员；该文件要 ERP 订单接口与商品体系
    /// 才能编译，尚在构建之外；它加入构建时删去本部分）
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
                    data.DistributionType = 2;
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
        /// <summary>
        /// 客户活动优惠券
        /// </summary>
        /// <returns></returns>
        public ResEntity<List<ResActivityCouponConfigModel>> GetConsumerCouponConfigList(ReqActiveCouponModel data, RequestHead<ClientEntity> Client = null)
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

                if (data.UniqueId.IsNotEmpty())
                {
                    var consumer = new ZJCommonInfo(client).GetResConsumerMainModel(new ReqConsumerModel { UniqueId = data.UniqueId }, client);
                    if (consumer.Code != EnumCode.S0000)
                    {
                        res.Msg = consumer.Msg;
                        res.Code = EnumCode.S0001;
                        return res;
                    }
                    data.ConsumerMainId = consumer?.Data?.ConsumerMainId;
                }
                else
                {
                    res.Data = null;
                    res.Msg = "用户数据不存在!";
                    res.Costtime = CommonHelper.TimerEnd(stopWatch);
                    res.Code = EnumCode.S0001;
                    return res;
                }
                var pagination = ConvertObject.ComparePage(data.Pagination);
                var list = new StoreCouponMainBLL().GetConsumerCouponConfigList(new
                {
                    customerId = user.CustomerId,
                    data.ConsumerMainId,
                    couponConfigIds = data.CouponConfigIds.IsNotEmptyList() ? string.Join(",", data.CouponConfigIds) : "",
                    data.OrderId,
                    couponIds = data.CouponIds.IsNotEmptyList() ? string.Join(",", data.CouponIds) : "",
                    data.DistributionType,
                    data.ConditionValue,
                    data.SearchString,
                    data.UseMark,
                    data.ExpirationMark,
                    data.EnabledMark
                }.ToJson(), pagination);
                res.Data = list.ToList();
                res.RecordCount = pagination != null ? pagination.records : res.Data.Count;
                res.Code = EnumCode.S0000;
                res.Msg = "获取成功!";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData：" + data.ToJson() + "；client:" + client.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopWatch);
            return res;
        }
        /// <summary>
        /// 预结算优惠价格
    }
}
