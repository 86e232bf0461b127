using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using Newtonsoft.Json.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店店员
    /// </summary>
    public class ClientCustomerClerkBLL : StoreQueryBLL<CustomerClerkEntity>
    {
        /// <summary>
        /// 店员列表：queryJson 的 CustomerId、UniqueId 按字段过滤，keyword 匹配微信号、唯一号、姓名或手机号
        /// </summary>
        public new IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson)
        {
            JObject query = queryJson.IsEmpty() ? new JObject() : JObject.Parse(queryJson);
            string keyword = query["keyword"]?.ToString();
            query.Remove("keyword");
            var list = GetList(query.ToString()).Where(t => keyword.IsEmpty()
                || t.WechatId == keyword || t.UniqueId == keyword || t.RealName == keyword || t.Mobile == keyword);
            return Page(list, pagination).Select(t =>
            {
                var model = new ResCustomerClerkModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }
    }
}
