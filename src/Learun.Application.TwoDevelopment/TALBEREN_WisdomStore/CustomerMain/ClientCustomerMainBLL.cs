using Learun.DataBase.Repository;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户账号
    /// </summary>
    public partial class ClientCustomerMainBLL
    {
        /// <summary>
        /// 按主键取门店客户账号
        /// </summary>
        public ClientCustomerMainEntity GetEntity(string keyValue)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<ClientCustomerMainEntity>(keyValue);
        }
    }
}
