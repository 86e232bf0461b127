// Stand-in for Learun.Util.Str (Learun's string helpers): the members StoreOrderV2 calls.
using System.Collections.Generic;
using System.Linq;

namespace Learun.Util
{
    public partial class Str
    {
        /// <summary>
        /// 拼接：每项前后加上 quote，以 separator 分隔
        /// </summary>
        public static string Splice(IEnumerable<string> list, string separator, string quote)
        {
            return list == null ? "" : string.Join(separator, list.Select(t => quote + t + quote));
        }
    }
}
