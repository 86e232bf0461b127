/*
 * Saves an activity as a unit: the coupon main record, its activity center, its usage rule and its
 * denomination configurations are written in one transaction. Whether the activity is new is
 * decided only by the center's id, and new records get fresh ids linked through the coupon main
 * id. Each configuration then copies keys, store, validity and rule fields from the other three
 * records, so configurations can be queried on their own. Any exception rolls everything back and
 * is rethrown.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券（门店客户服务用到的部分：保存活动卡券）
    /// </summary>
    public partial class StoreCouponMainBLL
    {
        /// <summary>
        /// Opens a new repository on the wisdom-store connection on each call.
        /// </summary>
        private IRepository CouponRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取卡券
        /// </summary>
        public CouponMainEntity GetEntity(string keyValue)
        {
            // An empty key returns null without a query.
            if (keyValue.IsEmpty())
                return null;
            return CouponRepository().FindEntity<CouponMainEntity>(keyValue);
        }

        /// <summary>
        /// 保存活动卡券：活动主键为空时新增（生成主键并相互关联），否则修改；返回保存的记录数
        /// </summary>
        public int SaveActiveMainModel(ActiveMainModel model)
        {
            IRepository db = CouponRepository().BeginTrans();
            try
            {
                int num = 0;
                var main = model.CouponMainEntity;
                var center = model.ActivityCenterEntity;
                var role = model.CouponRoleEntity;
                // An empty ActivityCenterId marks the whole model as new; the main and rule ids
                // are not checked, so on this path they are replaced even if already set.
                bool isNew = center.ActivityCenterId.IsEmpty();
                if (isNew)
                {
                    main.CouponMainId = Guid.NewGuid().ToString();
                    center.ActivityCenterId = Guid.NewGuid().ToString();
                    role.CouponRoleId = Guid.NewGuid().ToString();
                    center.CouponMainId = main.CouponMainId;
                    role.CouponMainId = main.CouponMainId;
                    // A caller-given creation date and enabled flag are kept, and EnabledMark
                    // defaults to 1.
                    center.CreateDate = center.CreateDate ?? DateTime.Now;
                    center.EnabledMark = center.EnabledMark ?? 1;
                    center.DeleteMark = 0;
                    role.CreateDate = DateTime.Now;
                    role.DeleteMark = 0;
                    num += db.Insert(main) + db.Insert(center) + db.Insert(role);
                }
                else
                {
                    // On update the three records are written with the keys they already carry.
                    num += db.Update(main) + db.Update(center) + db.Update(role);
                }
                // A null configuration list is treated as empty, so only the three main records
                // are saved.
                foreach (var config in model.CouponConfigs ?? new List<CouponConfigEntity>())
                {
                    config.CouponMainId = main.CouponMainId;
                    config.CouponRoleId = role.CouponRoleId;
                    config.ActivityCenterId = center.ActivityCenterId;
                    // 配置上也记下门店、期限和适用规则，供按配置查优惠券
                    config.CustomerId = center.CustomerId;
                    config.DateMark = main.DateMark;
                    config.ValidTo = main.ValidTo;
                    config.ValidDay = main.ValidDay;
                    config.Stackable = main.Stackable;
                    config.PriceAddIds = role.PriceAddIds;
                    config.ProductCategoryIds = role.ProductCategoryIds;
                    config.ConsumerTags = role.ConsumerTags;
                    config.ConditionValue = role.ConditionValue;
                    // Configurations without an id are inserted and the rest are updated. For a
                    // new activity with two new configurations, num is the sum of five insert
                    // results.
                    if (config.CouponConfigId.IsEmpty())
                    {
                        config.CouponConfigId = Guid.NewGuid().ToString();
                        config.DeleteMark = 0;
                        config.CreateDate = DateTime.Now;
                        num += db.Insert(config);
                    }
                    else
                    {
                        num += db.Update(config);
                    }
                }
                db.Commit();
                // The returned count is the sum of the repository's insert and update results,
                // taken after commit.
                return num;
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }
    }
}
