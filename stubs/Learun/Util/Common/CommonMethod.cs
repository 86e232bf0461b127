// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, object copying, audit fields and date text.
using System;
using System.Reflection;

namespace Learun.Util.Common
{
    /// <summary>
    /// 通用方法
    /// </summary>
    public static class CommonMethod
    {
        /// <summary>
        /// 把源对象的同名属性值复制到目标对象（类型参数先写目标、后写源）
        /// </summary>
        public static void Mapper<TTarget, TSource>(TSource source, ref TTarget target)
        {
            Extensions.Mapper(source, ref target);
        }

        /// <summary>
        /// 新增时填写主键（keyMark 为 true 且主键为空时）、创建时间与创建人
        /// </summary>
        public static void Create<TUser, T>(TUser user, ref T entity, bool keyMark = true)
        {
            object boxed = entity;
            var type = boxed.GetType();
            if (keyMark)
            {
                var key = type.GetProperty(type.Name.EndsWith("Entity") ? type.Name.Substring(0, type.Name.Length - 6) + "Id" : type.Name + "Id");
                if (key != null && key.PropertyType == typeof(string) && string.IsNullOrEmpty((string)key.GetValue(boxed)))
                {
                    key.SetValue(boxed, Guid.NewGuid().ToString());
                }
            }
            Set(boxed, "CreateDate", DateTime.Now);
            Set(boxed, "CreateUserId", Get(user, "UserId"));
            Set(boxed, "CreateUserName", Get(user, "RealName") ?? Get(user, "Nickname"));
            entity = (T)boxed;
        }

        /// <summary>
        /// 修改时填写修改时间与修改人
        /// </summary>
        public static void Modify<TUser, T>(TUser user, ref T entity)
        {
            object boxed = entity;
            Set(boxed, "ModifyDate", DateTime.Now);
            Set(boxed, "ModifyUserId", Get(user, "UserId"));
            Set(boxed, "ModifyUserName", Get(user, "RealName") ?? Get(user, "Nickname"));
            entity = (T)boxed;
        }

        /// <summary>
        /// 时间转文本（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string DateToString(this DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
        }

        /// <summary>
        /// 时间转文本（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string DateToString(this DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 应用标识文本转为数字
        /// </summary>
        public static void ConvertToAppId(string source, ref int? appId)
        {
            int value;
            appId = int.TryParse(source, out value) ? value : (int?)null;
        }

        private static object Get(object source, string name)
        {
            return source?.GetType().GetProperty(name)?.GetValue(source);
        }

        private static void Set(object target, string name, object value)
        {
            var prop = target?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanWrite || value == null)
            {
                return;
            }
            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (type.IsInstanceOfType(value))
            {
                prop.SetValue(target, value);
            }
            else if (type == typeof(string))
            {
                prop.SetValue(target, value.ToString());
            }
        }
    }
}
