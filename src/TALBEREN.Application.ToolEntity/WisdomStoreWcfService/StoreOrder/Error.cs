using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 购物车商品的错误
    /// </summary>
    public partial class Error
    {
        /// <summary>
        /// 错误码：1 不可下单
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// 错误级别：4001 商品失效，4002 已售出
        /// </summary>
        public int ErrorLevel { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string Msg { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }
    }
}
