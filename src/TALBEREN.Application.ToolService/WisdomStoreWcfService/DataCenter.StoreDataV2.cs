/*
 * Adds to DataCenter one DataCenterV3 instance, created with each DataCenter object and held for
 * that object's lifetime.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class DataCenter
    {
        private readonly DataCenterV3 v3 = new DataCenterV3();
    }
}
