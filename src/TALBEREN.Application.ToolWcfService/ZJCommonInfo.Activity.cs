using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 公共信息：活动服务用到的顾问、小程序码与专题样式
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 按微信唯一标识获取门店顾问
        /// </summary>
        public ResEntity<ResCustomerClerkModel> GetCustomerClerkModel(ReqConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResEntity<ResCustomerClerkModel>();
            if (data == null || data.UniqueId.IsEmpty())
            {
                res.Code = EnumCode.提示错误;
                res.Msg = "请先完成微信授权!";
                return res;
            }
            res.Data = GetResCustomerClerkList(data, Client).FirstOrDefault(t => t.WechatId == data.UniqueId);
            if (res.Data == null)
            {
                res.Code = EnumCode.提示错误;
                res.Msg = "用户非顾问！";
            }
            return res;
        }

        /// <summary>
        /// 门店小程序码地址（小程序码服务的本地替身：按小程序、页面与场景值组成地址）
        /// </summary>
        public ResValueEntity<string> GetMiniProCodeUrl(ReqGetWinMiniProCodeUrlModel data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResValueEntity<string>();
            if (Client != null) client = Client;
            ClientEntity user = TjCommon.GetUser(client);
            data.Url = data.Url.IsNotEmpty() ? data.Url : "pages/start/index";
            string scene = TjCommon.GetScene(user, data);
            var appMain = GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = user.CustomerId }).Data;
            if (appMain == null)
            {
                res.Code = EnumCode.Fail;
                res.Msg = "小程序正在加急申请中，请等待...";
                return res;
            }
            res.Data = $"{Config.GetValue("MiniProCodeUrl")}?appid={appMain.AppId}&page={Uri.EscapeDataString(data.Url)}&scene={Uri.EscapeDataString(scene)}";
            return res;
        }

        /// <summary>
        /// 获取专题（可读缓存）
        /// </summary>
        public SpecialMainEntity GetSpecialMainModel(ReqSpecialMainModel data, bool redisflag = false)
        {
            string key = $"ToolWcfService_ZJCommonInfo_GetSpecialMainModel_{data?.SpecialMainId}";
            if (redisflag)
            {
                var cache = redisCache.GetCache<SpecialMainEntity>(key);
                if (cache != null)
                {
                    return cache;
                }
            }
            var entity = new StoreSpecialMainBLL().GetEntity(data?.SpecialMainId);
            if (entity != null && entity.DeleteMark == 1)
            {
                return null;
            }
            if (redisflag && entity != null)
            {
                redisCache.WriteCache(entity, key, DateTime.Now.AddMinutes(LongDataExpireTime));
            }
            return entity;
        }

        /// <summary>
        /// 专题样式
        /// </summary>
        public List<ResSpecialStyleMainModel> GetResSpecialStyleMains(string queryJson = "", RequestHead<ClientEntity> Client = null)
        {
            return new StoreSpecialStyleMainBLL().GetStyleMains().Select(t =>
            {
                var model = new ResSpecialStyleMainModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 专题样式明细
        /// </summary>
        public IEnumerable<ResSpecialStyleDetailsModel> GetResSpecialStyleDetails(string queryJson = "", RequestHead<ClientEntity> Client = null)
        {
            return new StoreSpecialStyleMainBLL().GetStyleDetails().Select(t =>
            {
                var model = new ResSpecialStyleDetailsModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }
    }
}
