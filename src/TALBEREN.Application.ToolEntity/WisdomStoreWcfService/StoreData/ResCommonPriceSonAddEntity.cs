using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResCommonPriceSonAddEntity
    /// </summary>
    public class ResCommonPriceSonAddEntity
    {
    }
}
