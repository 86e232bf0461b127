using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 门店小程序
    /// </summary>
    public class APPMainBLL
    {
        /// <summary>
        /// 门店的有效小程序
        /// </summary>
        public APPMainEntity GetCustomerAPPMain(string customerId)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName)
                .FindList<APPMainEntity>(t => t.CustomerId == customerId && t.EnabledMark != 0).OrderByDescending(t => t.CreateDate).FirstOrDefault();
        }
    }
}
