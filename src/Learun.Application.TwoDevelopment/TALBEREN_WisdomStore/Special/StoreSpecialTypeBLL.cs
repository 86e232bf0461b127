using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专区类型
    /// </summary>
    public partial class StoreSpecialTypeBLL : WisdomStoreBLL<SpecialTypeEntity>
    {
        /// <summary>
        /// 专区类型，queryJson：SpecialMainId、SpecialMainIds、ChannelCode
        /// </summary>
        public IEnumerable<ResSpecialTypeModel> GetWcfList(string queryJson)
        {
            return GetList(queryJson).OrderBy(t => t.SortCode).Select(t =>
            {
                var res = new ResSpecialTypeModel();
                t.Mapper(ref res);
                return res;
            }).ToList();
        }
    }
}
