using Learun.DataBase.Repository;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class CommonAPPSkinBLL
    {
        /// <summary>
        /// 按主键取皮肤
        /// </summary>
        public CommonAPPSkinEntity GetEntity(string keyValue)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<CommonAPPSkinEntity>(keyValue);
        }
    }
}
