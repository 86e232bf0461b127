using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    public class ClientCustomerClerkBLL : ClientCustomerClerkIBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取顾问
        /// </summary>
        public CustomerClerkEntity GetEntity(string keyValue)
        {
            if (keyValue.IsEmpty())
                return null;
            return BaseRepository().FindEntity<CustomerClerkEntity>(keyValue);
        }

        /// <summary>
        /// 按条件获取门店的顾问（未删除的）
        /// </summary>
        /// <param name="queryJson">customerId、customerClerkId、mobile</param>
        public IEnumerable<CustomerClerkEntity> GetEntitiesByQuery(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var expression = LinqExtensions.True<CustomerClerkEntity>()
                .Equal(query, "customerId", "CustomerId")
                .Equal(query, "customerClerkId", "CustomerClerkId")
                .Equal(query, "mobile", "Mobile")
                .And(t => t.DeleteMark != 1);
            return BaseRepository().FindList(expression).ToList();
        }

        /// <summary>
        /// 门店的有效顾问：置顶的在前（置顶时间新的在前），其余按创建时间
        /// </summary>
        /// <param name="pagination">分页</param>
        /// <param name="queryJson">customerId、customerClerkId、customerClerkEnCode、searchString（昵称、手机号）、uniqueId（关联的小程序用户）</param>
        public IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string search = query.Value("searchString");
            var list = BaseRepository().FindList(LinqExtensions.True<CustomerClerkEntity>()
                    .Equal(query, "customerId", "CustomerId")
                    .Equal(query, "customerClerkId", "CustomerClerkId")
                    .Equal(query, "customerClerkEnCode", "EnCode")
                    .Equal(query, "uniqueId", "WechatId")
                    .And(t => t.DeleteMark != 1 && t.EnabledMark == 1))
                .Where(t => search.IsEmpty() || (t.Nickname ?? "").Contains(search) || (t.Mobile ?? "").Contains(search))
                .Select(t =>
                {
                    var res = new ResCustomerClerkModel();
                    t.Mapper(ref res);
                    res.TopMark = t.TopDate.HasValue && t.TopDate != t.CreateDate ? 1 : 0;
                    return res;
                })
                .OrderByDescending(t => t.TopMark).ThenByDescending(t => t.TopMark == 1 ? t.TopDate : t.CreateDate)
                .ToList();
            if (pagination != null)
            {
                pagination.records = list.Count;
                int rows = pagination.rows > 0 ? pagination.rows : list.Count;
                list = list.Skip((Math.Max(pagination.page, 1) - 1) * rows).Take(rows).ToList();
            }
            return list;
        }

        /// <summary>
        /// 保存顾问：主键为空时新增（生成主键、编码，置顶时间等于创建时间），否则修改
        /// </summary>
        public void SaveWcfEntity(string keyValue, CustomerClerkEntity entity)
        {
            if (keyValue.IsEmpty())
            {
                entity.CustomerClerkId = Guid.NewGuid().ToString();
                entity.EnCode = entity.EnCode.IsEmpty() ? Str.GenUnique6Text() : entity.EnCode;
                entity.CreateDate = entity.CreateDate ?? DateTime.Now;
                entity.TopDate = entity.TopDate ?? entity.CreateDate;
                entity.EnabledMark = entity.EnabledMark ?? 1;
                entity.DeleteMark = entity.DeleteMark ?? 0;
                BaseRepository().Insert(entity);
            }
            else
            {
                entity.CustomerClerkId = keyValue;
                entity.ModifyDate = DateTime.Now;
                BaseRepository().Update(entity);
            }
        }

        /// <summary>
        /// 顾问的会员统计：关联的会员（可按不含某标签、昵称手机号筛选）
        /// </summary>
        /// <param name="queryJson">customerClerkId、customerId、outConsumerTagMainId、searchString</param>
        public ResClerkStatisticalModel GetClerkStatisticalModel(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var clerk = GetEntity(query.Value("customerClerkId"));
            if (clerk == null)
                return null;
            var consumers = new ConsumerTagMainBLL().GetConsumerNoTagPageList(new
            {
                customerId = query.Value("customerId"),
                CustomerClerkId = clerk.CustomerClerkId,
                OutConsumerTagMainId = query.Value("outConsumerTagMainId"),
                SearchString = query.Value("searchString")
            }.ToJson()).ToList();
            return new ResClerkStatisticalModel
            {
                CustomerClerkId = clerk.CustomerClerkId,
                Nickname = clerk.Nickname,
                ConsumerCount = consumers.Count,
                ConsumerList = consumers
            };
        }
    }
}
