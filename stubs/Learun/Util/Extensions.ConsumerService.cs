// Stand-in for Learun.Util (Learun framework): Extensions, members that ConsumerService calls.
using Newtonsoft.Json;

namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 转成 JSON，忽略空值
        /// </summary>
        public static string ToJsonIgnoreNull(this object obj)
        {
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }
    }
}
