using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 金料金额关系
    /// </summary>
    public class StoreProductPriceRelationBLL : WisdomStoreBLL<ProductPriceRelationEntity>
    {

    }
}
