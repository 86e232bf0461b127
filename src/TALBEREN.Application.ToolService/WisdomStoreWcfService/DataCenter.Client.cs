using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Linq;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心（客户服务用到的数据）
    /// </summary>
    public partial class DataCenter
    {
        /// <summary>
        /// 获取客户（企业账号）信息：按客户ID，没有时按编码
        /// </summary>
        public ClientCustomerMain GetAccountInfo(string customerId, string enCode)
        {
            IRepository db = new RepositoryFactory().BaseRepository("WisdomStore");
            if (customerId.IsNotEmpty())
                return db.FindEntity<ClientCustomerMain>(customerId);
            return db.FindList<ClientCustomerMain>(t => t.EnCode == enCode).FirstOrDefault();
        }
    }
}
