// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, object mapping and entity stamping.
using System;
using System.Reflection;

namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 把源对象的同名属性值（非 null）复制到目标对象
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <typeparam name="S">源类型</typeparam>
        public static void Mapper<T, S>(S source, ref T target)
        {
            source.Mapper(ref target);
        }

        /// <summary>
        /// 修改前设置实体的修改信息（有该属性时）：ModifyDate、ModifyUserId、ModifyUserName，取自当前用户的 UserId、Nickname
        /// </summary>
        public static void Modify<T, U>(this U user, ref T entity)
        {
            object boxed = entity;
            SetValue(boxed, "ModifyDate", DateTime.Now);
            SetValue(boxed, "ModifyUserId", GetValue(user, "UserId"));
            SetValue(boxed, "ModifyUserName", GetValue(user, "Nickname"));
            entity = (T)boxed;
        }

        /// <summary>
        /// 异常信息（含内部异常）
        /// </summary>
        public static string GetException(Exception ex)
        {
            return ex.GetException();
        }

        private static object GetValue(object obj, string name)
        {
            return obj?.GetType().GetProperty(name)?.GetValue(obj);
        }

        private static void SetValue(object obj, string name, object value)
        {
            PropertyInfo property = obj?.GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
                return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value == null || type.IsInstanceOfType(value))
                property.SetValue(obj, value);
        }
    }
}
