using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StoreClientOrderBLL
    {
        /// <summary>
        /// 按条件取门店订单，queryJson：ReqOrderToc（消费者订单ID）等字段
        /// </summary>
        public IEnumerable<ClientOrderEntity> GetEntitiesByQuery(string queryJson)
        {
            return new RepositoryFactory().BaseRepository("WisdomStore").FindList<ClientOrderEntity>().Filter(queryJson).ToList();
        }
    }
}
