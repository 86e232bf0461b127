// Stand-in for Learun.Util (Learun framework): Extensions, the emptiness checks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Util
{
    /// <summary>
    /// 数据检查扩展
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// 是否为空（null、空白字符串、Guid.Empty、DBNull）
        /// </summary>
        /// <param name="value">值</param>
        public static bool IsEmpty(this object value)
        {
            if (value == null || value is DBNull)
                return true;
            if (value is string)
                return string.IsNullOrWhiteSpace((string)value);
            if (value is Guid)
                return (Guid)value == Guid.Empty;
            return string.IsNullOrWhiteSpace(value.ToString());
        }

        /// <summary>
        /// 是否不为空
        /// </summary>
        /// <param name="value">值</param>
        public static bool IsNotEmpty(this object value)
        {
            return !IsEmpty(value);
        }

        /// <summary>
        /// 集合不为 null 且有元素
        /// </summary>
        public static bool IsNotEmptyList<T>(this IEnumerable<T> list)
        {
            return list != null && list.Any();
        }

        /// <summary>
        /// 字典不为 null 且有元素
        /// </summary>
        public static bool IsNotEmptyDic<TKey, TValue>(this IDictionary<TKey, TValue> dic)
        {
            return dic != null && dic.Count > 0;
        }

        /// <summary>
        /// 取最内层异常的信息
        /// </summary>
        public static string GetException(this Exception ex)
        {
            var inner = ex;
            while (inner.InnerException != null)
            {
                inner = inner.InnerException;
            }
            return inner.Message;
        }
    }
}
