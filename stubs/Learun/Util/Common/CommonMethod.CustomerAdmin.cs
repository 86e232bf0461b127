// Stand-in for Learun.Util.Common (the company's common library): CommonMethod, the modifier stamp.
using System;
using System.Reflection;

namespace Learun.Util.Common
{
    public static partial class CommonMethod
    {
        /// <summary>
        /// 修改标记：目标的 ModifyDate 设为现在，ModifyUserId / ModifyUserName 取自操作人（UserId 或 CustomerId、UserName）
        /// </summary>
        public static void Modify<TTarget, TSource>(TSource user, ref TTarget target)
        {
            object boxed = target;
            Set(boxed, "ModifyDate", DateTime.Now);
            Set(boxed, "ModifyUserId", Get(user, "UserId") ?? Get(user, "CustomerId"));
            Set(boxed, "ModifyUserName", Get(user, "UserName"));
            target = (TTarget)boxed;
        }

        private static object Get(object source, string name)
        {
            return source?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(source, null);
        }

        private static void Set(object target, string name, object value)
        {
            PropertyInfo property = target?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite && value != null && property.PropertyType.IsAssignableFrom(value.GetType()))
            {
                property.SetValue(target, value, null);
            }
            else if (property != null && property.CanWrite && value != null && Nullable.GetUnderlyingType(property.PropertyType) == value.GetType())
            {
                property.SetValue(target, value, null);
            }
        }
    }
}
