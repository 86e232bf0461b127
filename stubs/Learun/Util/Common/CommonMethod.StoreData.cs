// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, creation stamping and date text.
using System;
using System.Reflection;

namespace Learun.Util.Common
{
    /// <summary>
    /// 通用方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 新增时填写主键（keyMark 为 true 且主键为空时）、创建时间与创建人
        /// </summary>
        public static void Create<T, TUser>(TUser user, ref T entity, bool? keyMark = null)
        {
            var create = user?.GetType().GetMethod("Create");
            if (create != null && create.IsGenericMethodDefinition)
            {
                // 用户对象自带的 Create<T>（账号模块的写法）
                object[] args = { entity, keyMark ?? false };
                create.MakeGenericMethod(typeof(T)).Invoke(user, args);
                entity = (T)args[0];
                return;
            }
            object boxed = entity;
            var type = boxed.GetType();
            if (keyMark ?? true)
            {
                var key = type.GetProperty(type.Name.EndsWith("Entity") ? type.Name.Substring(0, type.Name.Length - 6) + "Id" : type.Name + "Id");
                if (key != null && key.PropertyType == typeof(string) && string.IsNullOrEmpty((string)key.GetValue(boxed)))
                {
                    key.SetValue(boxed, Guid.NewGuid().ToString());
                }
            }
            SetStamp(boxed, "CreateDate", DateTime.Now);
            SetStamp(boxed, "CreateUserId", GetStamp(user, "UserId"));
            SetStamp(boxed, "CreateUserName", GetStamp(user, "RealName") ?? GetStamp(user, "Nickname"));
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

        private static object GetStamp(object source, string name)
        {
            return source?.GetType().GetProperty(name)?.GetValue(source);
        }

        private static void SetStamp(object target, string name, object value)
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
