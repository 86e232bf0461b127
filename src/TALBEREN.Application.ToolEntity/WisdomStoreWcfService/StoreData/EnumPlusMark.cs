using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// EnumPlusMark
    /// </summary>
    public class EnumPlusMark
    {
            /// <summary>
        /// NoPriceMark
        /// </summary>
        public int NoPriceMark { get; set; }
        /// <summary>
        /// PlusMarkIsWholesaler
        /// </summary>
        public string PlusMarkIsWholesaler { get; set; }
        /// <summary>
        /// PlusMarkPPS
        /// </summary>
        public string PlusMarkPPS { get; set; }
        /// <summary>
        /// SpecialCustomer
        /// </summary>
        public string SpecialCustomer { get; set; }
        /// <summary>
        /// Mall
        /// </summary>
        public string Mall { get; set; }
}
}
