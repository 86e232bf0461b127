using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专区明细
    /// </summary>
    public partial class StoreSpecialDetailsBLL : WisdomStoreBLL<SpecialDetailsEntity>
    {
        /// <summary>
        /// 专区明细，queryJson：SpecialTypeId、SpecialTypeIds、ChannelCode
        /// </summary>
        public IEnumerable<SpecialDetailsEntity> GetWcfList(string queryJson)
        {
            return GetList(queryJson).OrderBy(t => t.SortCode).ToList();
        }
    }
}
