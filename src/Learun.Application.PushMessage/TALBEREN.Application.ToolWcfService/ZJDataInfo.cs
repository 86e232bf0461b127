using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using Exp = System.Linq.Expressions.Expression;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {
        public static Learun.Cache.Base.IStackCache redisCache;
        public static Learun.Cache.Base.IStackCache webCache;

        public static IDataApi dataClient;

        public static DataCenter dataService;

        public static int DataExpireTime = 20;//缓存20分钟
        public static int LongDataExpireTime = 60;//缓存60分钟

        public static IEnumerable<ResProductAlbums> productAlbums;

        public static IEnumerable<SearchProductMainModel> searchProducts;

        private RequestHead<ClientEntity> client;
        public ZJDataInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }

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
