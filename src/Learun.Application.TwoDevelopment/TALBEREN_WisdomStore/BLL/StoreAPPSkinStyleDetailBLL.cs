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
    /// APP皮肤样式明细
    /// </summary>
    public partial class StoreAPPSkinStyleDetailBLL : WisdomStoreBLL<APPSkinStyleDetailEntity>
    {
        /// <summary>
        /// 客户的样式项（systemMark 0：客户自己的，没有时取系统默认的）
        /// </summary>
        public IEnumerable<APPSkinStyleItem> GetAPPSkinStyleItem(string customerId, int systemMark)
        {
            var details = BaseRepository().FindList<APPSkinStyleDetailEntity>(t => t.CustomerId == customerId).ToList();
            if (!details.Any())
                details = BaseRepository().FindList<APPSkinStyleDetailEntity>(t => t.CustomerId == null || t.CustomerId == "").ToList();
            return details.Select(t =>
            {
                var model = new APPSkinStyleItem();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
