using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店小程序皮肤
    /// </summary>
    public class StoreAPPSkinBLL
    {
        /// <summary>
        /// 门店当前使用的皮肤
        /// </summary>
        public APPSkinEntity GetCustomerSkin(string customerId)
        {
            return new RepositoryFactoryHolder().Db.FindList<APPSkinEntity>(t => t.CustomerId == customerId && t.EnabledMark != 0).OrderByDescending(t => t.CreateDate).FirstOrDefault();
        }

        /// <summary>
        /// 皮肤明细
        /// </summary>
        public IEnumerable<APPSkinDetailsEntity> GetDetails(string appSkinId)
        {
            return new RepositoryFactoryHolder().Db.FindList<APPSkinDetailsEntity>(t => t.APPSkinId == appSkinId).OrderBy(t => t.SortCode).ToList();
        }
    }
}
