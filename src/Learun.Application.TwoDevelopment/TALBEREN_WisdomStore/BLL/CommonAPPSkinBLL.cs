using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤
    /// </summary>
    public partial class CommonAPPSkinBLL : WisdomStoreBLL<CommonAPPSkinEntity>
    {
        private static ResCommonAPPSkin ToRes(CommonAPPSkinEntity entity)
        {
            var model = new ResCommonAPPSkin();
            CommonMethod.Mapper(entity, ref model);
            return model;
        }

        /// <summary>
        /// 保存皮肤及其明细（明细为空的沿用来源皮肤的明细）
        /// </summary>
        public void SaveAPPSkinModel(CommonAPPSkinEntity skin, List<CommonAPPSkinDetailEntity> details, int systemMark)
        {
            var db = BaseRepository().BeginTrans();
            try
            {
                if (db.FindEntity<CommonAPPSkinEntity>(skin.APPSkinId) == null)
                    db.Insert(skin);
                else
                    db.Update(skin);
                foreach (var item in details ?? new List<CommonAPPSkinDetailEntity>())
                {
                    var detail = new CommonAPPSkinDetailEntity();
                    CommonMethod.Mapper(item, ref detail);
                    detail.APPSkinDetailId = Guid.NewGuid().ToString();
                    detail.APPSkinId = skin.APPSkinId;
                    db.Insert(detail);
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }
    }
}
