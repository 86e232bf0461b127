/*
 * Sets up this ZJDataInfo's collaborators: an optional request client, a stack cache, a web cache,
 * a DataCenter service and a DataApiClient, creating each one only when its field is still null.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web;
using zbs_Client_References.IZhaoJinDataApiServiceReference;
using Exp = System.Linq.Expressions.Expression;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {






        /// <summary>
        /// Passing null for Client leaves the client field as it was rather than clearing it.
        /// </summary>
        public ZJDataInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }

            // Each null check keeps an instance that is already assigned, so existing caches and
            // clients are reused rather than replaced.
            if (redisCache == null)
            {
                redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
            }

            if (webCache == null)
            {
                webCache = Learun.Cache.Factory.CacheFactory.WebCache();
            }


            if (dataService == null)
            {
                dataService = new DataCenter();
            }

            if (dataClient == null)
            {
                dataClient = new DataApiClient();
            }
        }
    }
}
