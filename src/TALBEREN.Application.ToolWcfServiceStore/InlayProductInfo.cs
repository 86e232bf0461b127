/*
 * Groups a shared cache, a data service client and a data expiry setting, all static and shared by
 * every instance, with an optional request head for each instance.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    public class InlayProductInfo
    {

     
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        public static TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter dataService = new TALBEREN.Application.ToolService.WisdomStoreWcfService.DataCenter();
        /// <summary>
        /// Falls back to 2 when the config value is missing or not an integer.
        /// </summary>
        public static int DataExpireTime = Config.GetValue("DataExpireTime").ToIntOrNull() ?? 2;
        private RequestHead<ClientEntity> client;
        public InlayProductInfo(RequestHead<ClientEntity> Client = null)
        {
           
            // A null argument leaves client null.
            if(Client!=null)
            {
                client = Client;
            }
        }
    }
}
