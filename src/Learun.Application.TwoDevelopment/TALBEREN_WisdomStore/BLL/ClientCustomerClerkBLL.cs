using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店店员
    /// </summary>
    public partial class ClientCustomerClerkBLL : WisdomStoreBLL<ClientCustomerClerkEntity>
    {
        /// <summary>
        /// 门店店员
        /// </summary>
        public new IEnumerable<ResCustomerClerkModel> GetWcfPageList(Pagination pagination, string queryJson)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResCustomerClerkModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }

    }
}
