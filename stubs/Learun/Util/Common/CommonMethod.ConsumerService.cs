// Stand-in for Learun.Util.Common (the company's common library): CommonMethod, members that ConsumerService calls.
using System;

namespace Learun.Util.Common
{
    public static partial class CommonMethod
    {
        /// <summary>
        /// 异常信息
        /// </summary>
        public static string GetException(Exception ex)
        {
            return ex.InnerException?.Message ?? ex.Message;
        }
    }
}
