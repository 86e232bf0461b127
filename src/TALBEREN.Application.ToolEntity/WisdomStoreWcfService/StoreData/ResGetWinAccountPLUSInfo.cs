using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResGetWinAccountPLUSInfo
    /// </summary>
    public class ResGetWinAccountPLUSInfo
    {
            /// <summary>
        /// AccountName
        /// </summary>
        public string AccountName { get; set; }
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// PlusMark
        /// </summary>
        public int PlusMark { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
}
}
