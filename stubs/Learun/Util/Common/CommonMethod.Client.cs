// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the target-first mapping and the mapping from a dictionary.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 把源对象的同名属性值（非 null）复制到目标对象（目标在前的写法）
        /// </summary>
        public static void Mapper<T, S>(ref T target, S source)
        {
            source.Mapper(ref target);
        }

        /// <summary>
        /// 按字典（属性名-值）给对象赋值
        /// </summary>
        public static void MapperDic<T>(ref T target, Dictionary<string, string> dic)
        {
            dic.MapperDic(ref target);
        }

        /// <summary>
        /// 按字典（属性名-值）给对象赋值：字符串、逗号分隔的字符串列表、整数
        /// </summary>
        public static void MapperDic<T>(this Dictionary<string, string> dic, ref T target)
        {
            if (dic == null || target == null)
                return;
            object boxed = target;
            foreach (var item in dic)
            {
                if (item.Key == null)
                    continue;
                PropertyInfo property = boxed.GetType().GetProperty(item.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite)
                    continue;
                if (property.PropertyType == typeof(string))
                    property.SetValue(boxed, item.Value);
                else if (property.PropertyType == typeof(List<string>))
                    property.SetValue(boxed, new List<string>(item.Value?.Split(',') ?? new string[0]));
                else if (property.PropertyType == typeof(int) || property.PropertyType == typeof(int?))
                    property.SetValue(boxed, item.Value.ToIntOrNull());
            }
            target = (T)boxed;
        }
    }
}
