// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// WcfBaseEntity
    /// </summary>
    public partial class WcfBaseEntity
    {
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// OnlineMark
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// Time
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// VerId
        /// </summary>
        public string VerId { get; set; }
        /// <summary>
        /// Sign
        /// </summary>
        public string Sign { get; set; }
    }
}
