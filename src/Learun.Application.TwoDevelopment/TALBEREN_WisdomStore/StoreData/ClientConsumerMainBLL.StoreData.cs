using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using Learun.DataBase.Repository;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientConsumerMainBLL
    /// </summary>
    public partial class ClientConsumerMainBLL : StoreQueryBLL<ClientConsumerMainEntity>
    {
}
}
