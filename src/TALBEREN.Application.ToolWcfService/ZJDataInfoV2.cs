/*
 * Sets up each instance of this partial class with an optional per-request client header and makes
 * sure that four shared static services exist. These services are a stack cache, a web cache, a
 * data center and a data API client. The constructor creates each one only while its static field
 * is null, so every later instance reuses the same objects.
 */
using System.Collections.Generic;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Application.TwoDevelopment;
using Learun.Util;
using Learun.Loger;
using System.ServiceModel;

using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

using zbs_Client_References.ICyteVexDataApiServiceReference;


namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfoV2
    {
        /// <summary>
        /// These fields are static, so all instances share one value; a reference already assigned
        /// is never replaced here.
        /// </summary>
        public static IStackCache redisCache;
        public static IStackCache webCache;
        public static IDataApi dataClient;
        public static DataCenterV3 dataService;
        public static int DataExpireTime, LongDataExpireTime, StaticDataExpireTime;
        public static IEnumerable<ResProductAlbums> productAlbums;
        public static IEnumerable<SearchProductMainModel> searchProducts;
        /// <summary>
        /// This stays null when the constructor is called without an argument.
        /// </summary>
        RequestHead<ClientEntity> client;
        public ZJDataInfoV2(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
            // Each null check guards one field on its own, so a field that is already set is kept
            // while the others are still filled.
            if (ZJDataInfoV2.redisCache == null)
            {
                ZJDataInfoV2.redisCache = CacheFactory.StackCaChe();
            }
            if (ZJDataInfoV2.webCache == null)
            {
                ZJDataInfoV2.webCache = CacheFactory.WebCache();
            }
            if (ZJDataInfoV2.dataService == null)
            {
                ZJDataInfoV2.dataService = new DataCenterV3();
            }
            if (ZJDataInfoV2.dataClient == null)
            {
                ZJDataInfoV2.dataClient = new DataApiClient();
            }
        }
    }
}
