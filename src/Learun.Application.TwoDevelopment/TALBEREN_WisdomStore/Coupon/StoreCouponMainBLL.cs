using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券
    /// </summary>
    public class StoreCouponMainBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取卡券
        /// </summary>
        public CouponMainEntity GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<CouponMainEntity>(keyValue);
        }

        /// <summary>
        /// 保存活动卡券：活动主键为空时新增（生成主键并相互关联），否则修改；返回保存的记录数
        /// </summary>
        public int SaveActiveMainModel(ActiveMainModel model)
        {
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                int num = 0;
                var main = model.CouponMainEntity;
                var center = model.ActivityCenterEntity;
                var role = model.CouponRoleEntity;
                bool isNew = center.ActivityCenterId.IsEmpty();
                if (isNew)
                {
                    main.CouponMainId = Guid.NewGuid().ToString();
                    center.ActivityCenterId = Guid.NewGuid().ToString();
                    role.CouponRoleId = Guid.NewGuid().ToString();
                    center.CouponMainId = main.CouponMainId;
                    role.CouponMainId = main.CouponMainId;
                    center.CreateDate = center.CreateDate ?? DateTime.Now;
                    center.EnabledMark = center.EnabledMark ?? 1;
                    center.DeleteMark = 0;
                    role.CreateDate = DateTime.Now;
                    role.DeleteMark = 0;
                    num += db.Insert(main) + db.Insert(center) + db.Insert(role);
                }
                else
                {
                    num += db.Update(main) + db.Update(center) + db.Update(role);
                }
                foreach (var config in model.CouponConfigs ?? new List<CouponConfigEntity>())
                {
                    config.CouponMainId = main.CouponMainId;
                    config.CouponRoleId = role.CouponRoleId;
                    config.ActivityCenterId = center.ActivityCenterId;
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
                return num;
            }
            catch (Exception)
            {
                db.Rollback();
                throw;
            }
        }

        /// <summary>
        /// 门店活动的优惠券面额（带适用规则）：有效活动、有效配置
        /// </summary>
        /// <param name="queryJson">ActivityCenterId、customerId、couponConfigIds（逗号分隔）、ConditionValue（发放方式）、SearchString（活动名称）、EnabledMark</param>
        /// <param name="pagination">分页</param>
        public IEnumerable<ResActivityCouponConfigModel> GetActiveCouponConfigList(string queryJson, Pagination pagination)
        {
            var query = QueryJson.Parse(queryJson);
            IRepository db = BaseRepository();
            string customerId = query.Value("customerId"), search = query.Value("SearchString"), condition = query.Value("ConditionValue");
            var centers = db.FindList(LinqExtensions.True<ActivityCenterEntity>()
                    .Equal(query, "ActivityCenterId")
                    .And(t => t.CustomerId == customerId && t.DeleteMark != 1 && t.EnabledMark == 1))
                .Where(t => search.IsEmpty() || (t.ActiveName ?? "").Contains(search)).ToList();
            var centerIds = centers.Select(t => t.ActivityCenterId).ToList();
            var configs = db.FindList(LinqExtensions.True<CouponConfigEntity>()
                .In(query, "couponConfigIds", "CouponConfigId")
                .And(t => centerIds.Contains(t.ActivityCenterId) && t.DeleteMark != 1 && t.EnabledMark == 1)).ToList();
            var roleIds = configs.Select(t => t.CouponRoleId).Distinct().ToList();
            var roles = db.FindList<CouponRoleEntity>(t => roleIds.Contains(t.CouponRoleId)).ToList();
            var list = configs.Select(t =>
            {
                var res = new ResActivityCouponConfigModel();
                roles.FirstOrDefault(r => r.CouponRoleId == t.CouponRoleId).Mapper(ref res);
                t.Mapper(ref res);
                res.CouponName = centers.FirstOrDefault(c => c.ActivityCenterId == t.ActivityCenterId)?.ActiveName;
                return res;
            }).Where(t => condition.IsEmpty() || (t.ConditionValue ?? "").Split(',').Contains(condition)).ToList();
            if (pagination != null)
            {
                pagination.records = list.Count;
                int rows = pagination.rows > 0 ? pagination.rows : list.Count;
                list = list.Skip((Math.Max(pagination.page, 1) - 1) * rows).Take(rows).ToList();
            }
            return list;
        }
    }
}
