/*
 * Holds the entity-to-response mapping for app skins: ToRes copies an entity's properties onto a
 * new ResCommonAPPSkin through CommonMethod.Mapper.
 */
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
    public partial class CommonAPPSkinBLL : StoreQueryBLL<CommonAPPSkinEntity>
    {
        private static ResCommonAPPSkin ToRes(CommonAPPSkinEntity entity)
        {
            var model = new ResCommonAPPSkin();
            CommonMethod.Mapper(entity, ref model);
            return model;
        }
    }
}
