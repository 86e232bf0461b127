// Stand-in for Learun.Util (Learun framework): Extensions, Json without null fields.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Data;

namespace Learun.Util
{
    /// <summary>
    /// Json扩展（忽略空值）
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// 对象转Json，不含值为 null 的字段
        /// </summary>
        public static string ToJsonIgnoreNull(this object obj)
        {
            var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            settings.Converters.Add(new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" });
            return JsonConvert.SerializeObject(obj, settings);
        }

        /// <summary>
        /// Json（对象数组）转 DataTable
        /// </summary>
        public static DataTable ToTable(this string Json)
        {
            return Json == null ? null : JsonConvert.DeserializeObject<DataTable>(Json);
        }
    }
}
