using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 选项值
    /// </summary>
    public partial class Value<T>
    {
        /// <summary>
        /// 值
        /// </summary>
        public T Id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }
}
