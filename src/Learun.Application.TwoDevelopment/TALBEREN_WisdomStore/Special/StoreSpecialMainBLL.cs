using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专区
    /// </summary>
    public partial class StoreSpecialMainBLL : WisdomStoreBLL<SpecialMainEntity>
    {
        /// <summary>
        /// 按条件取一个专区
        /// </summary>
        public SpecialMainEntity GetEntityByQuery(string queryJson)
        {
            return GetList(queryJson).FirstOrDefault();
        }
    }
}
