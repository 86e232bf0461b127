// Stand-in for Learun.Util (Learun framework): CommonHelper, the string id.
using System;

namespace Learun.Util
{
    public partial class CommonHelper
    {
        /// <summary>
        /// 生成字符串ID
        /// </summary>
        public static string GenerateStringID()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
