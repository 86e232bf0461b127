// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the create stamp and the mapping from a dictionary.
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
        /// 新增前设置实体的创建信息（有该属性时）：CreateDate、CreateUserId、CreateUserName 取自当前用户的 UserId、Nickname；
        /// 未删除；enabled 时为有效
        /// </summary>
        /// <param name="user">当前用户</param>
        /// <param name="entity">实体</param>
        /// <param name="enabled">是否设为有效（EnabledMark = 1）</param>
        public static void Create<U, T>(U user, ref T entity, bool enabled = false)
        {
            object boxed = entity;
            SetValue(boxed, "CreateDate", DateTime.Now);
            SetValue(boxed, "CreateUserId", GetValue(user, "UserId"));
            SetValue(boxed, "CreateUserName", GetValue(user, "Nickname"));
            SetValue(boxed, "DeleteMark", 0);
            if (enabled)
                SetValue(boxed, "EnabledMark", 1);
            entity = (T)boxed;
        }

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
