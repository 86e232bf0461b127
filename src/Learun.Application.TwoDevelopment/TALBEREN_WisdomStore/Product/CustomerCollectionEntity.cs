using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客收藏
    /// </summary>
    public partial class CustomerCollectionEntity
    {
        /// <summary>
        /// 删除标识
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
