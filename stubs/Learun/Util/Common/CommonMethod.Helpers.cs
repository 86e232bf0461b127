// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the dictionary mapping written on the target object.
using System.Collections.Generic;

namespace Learun.Util.Common
{
    public static partial class CommonMethod
    {
        /// <summary>
        /// 按字典（属性名-值）给对象赋值（对象在前的写法）
        /// </summary>
        public static void MapperDic<T>(this T target, Dictionary<string, string> dic) where T : class
        {
            dic.MapperDic(ref target);
        }
    }
}
