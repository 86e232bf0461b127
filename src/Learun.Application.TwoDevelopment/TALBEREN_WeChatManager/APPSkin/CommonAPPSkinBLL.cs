using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// APP 皮肤
    /// </summary>
    public class CommonAPPSkinBLL : WisdomStoreBLL<CommonAPPSkinEntity>
    {
        /// <summary>
        /// 门店关联的皮肤，queryJson：CustomerId
        /// </summary>
        public IEnumerable<ResCommonAPPSkin> GetCustomerAPPSkin(string queryJson)
        {
            string customerId = queryJson.ToJObject()["CustomerId"]?.ToString();
            var skinIds = BaseRepository().FindList<CommonAPPSkinLinkEntity>(t => t.StoreCustomerId == customerId && t.EnabledMark == 1 && t.DeleteMark != 1)
                .Select(t => t.APPSkinId).ToList();
            return ToRes(BaseRepository().FindList<CommonAPPSkinEntity>(t => skinIds.Contains(t.APPSkinId)));
        }

        /// <summary>
        /// 系统皮肤，queryJson：IsDefault
        /// </summary>
        public IEnumerable<ResCommonAPPSkin> GetSysAPPSkins(string queryJson, Pagination pagination)
        {
            return ToRes(GetList(queryJson).Where(t => t.CustomerId.IsEmpty()));
        }

        private static IEnumerable<ResCommonAPPSkin> ToRes(IEnumerable<CommonAPPSkinEntity> skins)
        {
            return skins.Select(t =>
            {
                var res = new ResCommonAPPSkin();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
