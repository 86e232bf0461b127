// Stand-in for Learun.Util (Learun framework): the conditional Where of LinqExtensions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Learun.Util
{
    /// <summary>
    /// 条件筛选扩展
    /// </summary>
    public static class WhereIFExtensions
    {
        /// <summary>
        /// 条件成立时才筛选
        /// </summary>
        public static IEnumerable<T> WhereIF<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
