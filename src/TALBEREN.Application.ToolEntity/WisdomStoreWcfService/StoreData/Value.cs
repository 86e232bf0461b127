using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 条件值
    /// </summary>
    public class Value<T>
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
