/*
 * Returns the clerks whose WechatId is in the given OpenId list, leaving out rows with DeleteMark
 * 1, through its own repository on the WisdomStore connection.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientCustomerClerkBLL
    {
        /// <summary>
        /// 按微信 OpenId 取导购（未删除的）
        /// </summary>
        public List<ClientCustomerClerkEntity> GetCustomerClerkByOpenId(List<string> openIds)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName)
                .FindList<ClientCustomerClerkEntity>(t => openIds.Contains(t.WechatId) && t.DeleteMark != 1).ToList();
        }
    }
}
