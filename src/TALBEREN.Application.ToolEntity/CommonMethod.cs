using System;
using TALBEREN.Application.ToolEntity;

namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 对象映射：把源对象的同名属性值复制到目标对象
        /// </summary>
        /// <typeparam name="TTarget">目标类型</typeparam>
        /// <typeparam name="TSource">源类型</typeparam>
        /// <param name="source">源对象</param>
        /// <param name="target">目标对象</param>
        public static void Mapper<TTarget, TSource>(TSource source, ref TTarget target)
        {
            Extensions.Mapper(source, ref target);
        }

        /// <summary>
        /// 客户端AppId转换为数字应用ID（无法转换时保留原值）
        /// </summary>
        /// <param name="appId">客户端AppId</param>
        /// <param name="result">应用ID</param>
        public static void ConvertToAppId(string appId, ref int? result)
        {
            if (int.TryParse(appId, out int value))
            {
                result = value;
            }
        }

        /// <summary>
        /// 时间转字符串（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string DateToString(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
        }

        /// <summary>
        /// 新增实体时填写主键、创建人与创建时间
        /// </summary>
        /// <param name="user">当前用户</param>
        /// <param name="entity">实体</param>
        /// <param name="isKey">是否生成主键</param>
        public static void Create<T>(ClientEntity user, ref T entity, bool isKey)
        {
            (user ?? new ClientEntity()).Create(ref entity, isKey);
        }
    }
}
