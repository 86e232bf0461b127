/*
 * Gives DataCenter a helper that opens a repository on the WisdomStore connection, building a new
 * factory on every call.
 */
using Learun.DataBase.Repository;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心：门店商品、品类、设置等基础数据
    /// </summary>
    public partial class DataCenter
    {
        /// <summary>
        /// 智慧门店数据库
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }
    }
}
