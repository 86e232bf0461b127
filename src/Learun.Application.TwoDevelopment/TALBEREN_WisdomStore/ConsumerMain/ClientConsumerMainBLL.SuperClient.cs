/*
 * Returns the visible tag names for a consumer found by OpenId.
 */
using Learun.DataBase.Repository;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店会员（门店客户服务用到的部分）
    /// </summary>
    public partial class ClientConsumerMainBLL
    {
        /// <summary>
        /// 会员的显示标签（标签显示标记为 1 的）
        /// </summary>
        /// <param name="uniqueId">会员OpenId</param>
        public IEnumerable<NormalTag> GetShowTag(string uniqueId)
        {
            IRepository db = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
            // The lookup is not limited to one store; the first consumer with this OpenId is used.
            var consumer = db.FindList<ClientConsumerMainEntity>(t => t.OpenId == uniqueId).FirstOrDefault();
            // An unknown OpenId returns an empty list, not null.
            if (consumer == null)
                return new List<NormalTag>();
            var tagIds = db.FindList<ConsumerTagDetailEntity>(t => t.ConsumerMainId == consumer.ConsumerMainId).Select(t => t.ConsumerTagMainId).ToList();
            // Only tags with ShowMark 1 that are not deleted are returned, and only their names
            // are projected.
            return db.FindList<ConsumerTagMainEntity>(t => tagIds.Contains(t.ConsumerTagMainId) && t.ShowMark == 1 && t.DeleteMark != 1)
                .Select(t => new NormalTag { TagName = t.TagMainName }).ToList();
        }
    }
}
