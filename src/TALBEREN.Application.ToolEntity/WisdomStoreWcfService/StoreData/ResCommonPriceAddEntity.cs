using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCommonPriceAddEntity
    /// </summary>
    public class ResCommonPriceAddEntity
    {
    }
}
