using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    public class ClientCustomerClerkBLL : WisdomStoreBLL<ClientCustomerClerkEntity>
    {
        /// <summary>
        /// 门店顾问，queryJson：CustomerId
        /// </summary>
        public IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson)
        {
            return GetList(queryJson).Select(t =>
            {
                var res = new ResCustomerClerkModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
