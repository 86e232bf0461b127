using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class BusinessHoursOutput
    {
        /// <summary>
        /// IsBusinessHours
        /// </summary>
        public bool IsBusinessHours { get; set; }
    }
}
