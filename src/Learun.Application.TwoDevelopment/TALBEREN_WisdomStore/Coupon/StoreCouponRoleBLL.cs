/*
 * Fetches one coupon usage rule by key from the wisdom-store database, returning null for an empty
 * key without a query.
 */
using Learun.DataBase.Repository;
using Learun.Util;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券使用规则
    /// </summary>
    public class StoreCouponRoleBLL
    {
        /// <summary>
        /// 获取规则
        /// </summary>
        public CouponRoleEntity GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<CouponRoleEntity>(keyValue);
        }
    }
}
