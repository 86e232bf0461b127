// Stand-in for Learun.Util (Learun framework): Extensions, the empty-list check.
using System.Collections.Generic;
using System.Linq;

namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 列表为空（null 或无元素）
        /// </summary>
        public static bool IsEmptyList<T>(this IEnumerable<T> list)
        {
            return list == null || !list.Any();
        }
    }
}
