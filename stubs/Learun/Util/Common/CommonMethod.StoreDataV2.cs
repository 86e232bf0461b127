// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the date text and entity creation stamps.
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Learun.Util.Common
{
    public static partial class CommonMethod
    {
        /// <summary>
        /// 时间转字符串（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string DateToString(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
        }

        /// <summary>
        /// 新增实体时填写主键、创建人与创建时间（有该属性时），创建人取自当前用户的 UserId、Nickname
        /// </summary>
        /// <param name="user">当前用户</param>
        /// <param name="entity">实体</param>
        /// <param name="isKey">是否生成主键</param>
        public static void Create<U, T>(U user, ref T entity, bool isKey)
        {
            object boxed = entity;
            SetValue(boxed, "CreateDate", DateTime.Now);
            SetValue(boxed, "CreateUserId", GetValue(user, "UserId"));
            SetValue(boxed, "CreateUserName", GetValue(user, "Nickname"));
            if (isKey)
            {
                PropertyInfo key = typeof(T).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true));
                if (key != null && key.PropertyType == typeof(string) && key.CanWrite && string.IsNullOrEmpty((string)key.GetValue(boxed)))
                {
                    key.SetValue(boxed, Guid.NewGuid().ToString());
                }
            }
            entity = (T)boxed;
        }
    }
}
