using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// OrderModel
    /// </summary>
    public class OrderModel
    {
    }
}
