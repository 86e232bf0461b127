using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动渠道扩展
    /// </summary>
    public partial class StoreChannelDetailsExpandBLL : WisdomStoreBLL<ChannelDetailsExpandEntity>
    {
    }
}
