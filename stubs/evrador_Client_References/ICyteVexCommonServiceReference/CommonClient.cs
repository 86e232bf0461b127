// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference):
// CommonClient, answering from the ERP's own tables in the WisdomStore database.
using Learun.DataBase.Repository;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 公共接口客户端
    /// </summary>
    public partial class CommonClient : ICommon
    {
        /// <summary>
        /// ERP 数据（与门店库同一个 SQLite 文件）
        /// </summary>
        private IRepository Db()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }
    }
}
