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
    /// APP 皮肤明细
    /// </summary>
    public class CommonAPPSkinDetailBLL : WisdomStoreBLL<CommonAPPSkinDetailEntity>
    {
        /// <summary>
        /// 皮肤明细，queryJson：APPSkinId、APPSkinDetailId、ScenesIds
        /// </summary>
        public IEnumerable<ResCommonAPPSkinDetail> GetResAPPSkins(Pagination pagination, string queryJson)
        {
            return GetList(queryJson).Select(t =>
            {
                var res = new ResCommonAPPSkinDetail();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
