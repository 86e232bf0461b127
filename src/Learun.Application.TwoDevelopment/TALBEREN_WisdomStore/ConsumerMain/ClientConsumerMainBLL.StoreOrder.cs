using Learun.Util;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientConsumerMainBLL
    {
        /// <summary>
        /// 门店的会员及其顾问
        /// </summary>
        /// <param name="queryJson">查询参数：customerId、openIds 或 consumerMainIds（逗号分隔）</param>
        public IEnumerable<ResClerkConsumerModel> GetResClerkConsumerList(string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string customerId = (string)query["customerId"];
            var openIds = ((string)query["openIds"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            var consumerMainIds = ((string)query["consumerMainIds"] ?? "").Split(',').Where(t => t.IsNotEmpty()).ToList();
            var db = BaseRepository();
            var clerks = db.FindList<ClientCustomerClerkEntity>(t => t.CustomerId == customerId).ToList();
            return db.FindList<ClientConsumerMainEntity>(t => t.CustomerId == customerId).Where(t =>
                (openIds.Count == 0 || openIds.Contains(t.OpenId)) && (consumerMainIds.Count == 0 || consumerMainIds.Contains(t.ConsumerMainId)))
                .Select(t =>
                {
                    var model = new ResClerkConsumerModel();
                    CommonMethod.Mapper(t, ref model);
                    var clerk = clerks.FirstOrDefault(c => c.ClientCustomerClerkId == t.CustomerClerkId);
                    model.CustomerClerkId = clerk?.ClientCustomerClerkId;
                    model.ClerkNickname = clerk?.Nickname;
                    model.ClerkMobile = clerk?.Mobile;
                    return model;
                }).ToList();
        }
    }
}
