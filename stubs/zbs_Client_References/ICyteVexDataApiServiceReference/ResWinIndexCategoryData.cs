// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ResWinIndexCategoryData
    /// </summary>
    public partial class ResWinIndexCategoryData
    {
        /// <summary>
        /// CategoryData
        /// </summary>
        public ResWinCategoryData[] CategoryData { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
    }
}
