// Stand-in for Learun.Util (Learun framework): Extensions, Md5Helper and WebHelper members used by the store data code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Learun.Util
{
    public static partial class Extensions
    {


        /// <summary>
        /// 集合为 null 或无元素
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> list)
        {
            return list == null || !list.Any();
        }
    }
}
