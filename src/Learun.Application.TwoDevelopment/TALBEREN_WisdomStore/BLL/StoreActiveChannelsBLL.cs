using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动渠道
    /// </summary>
    public partial class StoreActiveChannelsBLL : WisdomStoreBLL<ChannelDetailsEntity>
    {
        /// <summary>
        /// 活动渠道明细
        /// </summary>
        public IEnumerable<ChannelDetailsEntity> GetChannelDetails(string queryJson)
        {
            return GetList(queryJson);
        }
    }
}
