// Stand-in for Learun.Util (Learun framework): Str, the finance (pay-log) number.
using System;
using System.Threading;

namespace Learun.Util
{
    public partial class Str
    {
        private static int financeSeq;

        /// <summary>
        /// 新的财务流水号：时间（到毫秒）加三位序号
        /// </summary>
        public static string GetNewFinanceId()
        {
            int seq = Interlocked.Increment(ref financeSeq) % 1000;
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + seq.ToString("000");
        }
    }
}
