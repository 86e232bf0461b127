using Learun.Util;
using System.Collections.Generic;
using System.Reflection;
using TALBEREN.Application.ToolEntity;

namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法：实体映射、创建/修改信息
    /// </summary>
    public static class CommonMethod
    {
        /// <summary>
        /// 把源对象的同名属性复制到目标对象
        /// </summary>
        public static void Mapper<TSource, TTarget>(TSource source, ref TTarget target)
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
        /// 按字典（属性名-值）给对象赋值
        /// </summary>
        public static void MapperDic<T>(this Dictionary<string, string> dic, ref T target)
        {
            if (dic == null || target == null)
                return;
            object boxed = target;
            foreach (var item in dic)
            {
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

        /// <summary>
        /// 新增前设置实体的创建信息，未删除；enabled 时为有效
        /// </summary>
        /// <param name="user">当前用户</param>
        /// <param name="entity">实体</param>
        /// <param name="enabled">是否设为有效（EnabledMark = 1）</param>
        public static void Create<T>(ClientEntity user, ref T entity, bool enabled = false)
        {
            user.Create(ref entity, false);
            object boxed = entity;
            SetMark(boxed, "DeleteMark", 0);
            if (enabled)
                SetMark(boxed, "EnabledMark", 1);
            entity = (T)boxed;
        }

        private static void SetMark(object entity, string name, int value)
        {
            PropertyInfo property = entity?.GetType().GetProperty(name);
            if (property != null && property.CanWrite && (property.PropertyType == typeof(int?) || property.PropertyType == typeof(int)))
                property.SetValue(entity, value);
        }

        /// <summary>
        /// 修改前设置实体的修改信息
        /// </summary>
        public static void Modify<T>(ClientEntity user, ref T entity)
        {
            user.Modify(ref entity);
        }

        /// <summary>
        /// 修改前设置实体的修改信息（取请求头中的用户）
        /// </summary>
        public static void Modify<T>(this RequestHead<ClientEntity> client, ref T entity)
        {
            client.Data.Modify(ref entity);
        }
    }
}
