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
    public partial class ClientCustomerClerkBLL : StoreQueryBLL<CustomerClerkEntity>
    {
    }
}
