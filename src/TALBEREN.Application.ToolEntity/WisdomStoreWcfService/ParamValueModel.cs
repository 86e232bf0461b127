using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 参数可选值
    /// </summary>
    public partial class ParamValueModel<T>
    {
        /// <summary>
        /// 值
        /// </summary>
        public T Id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Lable { get; set; }
    }
}
