// Stand-in for Learun.Util (Learun framework): Extensions, the JSON helpers (Newtonsoft.Json).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Learun.Util
{
    /// <summary>
    /// Json 扩展
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// 转成Json（时间格式 yyyy-MM-dd HH:mm:ss）
        /// </summary>
        /// <param name="obj">对象</param>
        public static string ToJson(this object obj)
        {
            var timeConverter = new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" };
            return JsonConvert.SerializeObject(obj, timeConverter);
        }

        /// <summary>
        /// Json转对象
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="Json">Json字符串</param>
        public static T ToObject<T>(this string Json)
        {
            return Json == null ? default(T) : JsonConvert.DeserializeObject<T>(Json);
        }

        /// <summary>
        /// Json转列表
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="Json">Json字符串</param>
        public static List<T> ToList<T>(this string Json)
        {
            return Json == null ? null : JsonConvert.DeserializeObject<List<T>>(Json);
        }

        /// <summary>
        /// Json转JObject
        /// </summary>
        /// <param name="Json">Json字符串</param>
        public static JObject ToJObject(this string Json)
        {
            return Json == null ? JObject.Parse("{}") : JObject.Parse(Json.Replace("&nbsp;", ""));
        }
    }
}
