using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格体系
    /// </summary>
    public partial class AddPriceSaveModel
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 所属客户ID（系统体系为空）
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string SaveName { get; set; }
        /// <summary>
        /// 系统体系标识（1系统推荐）
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 引用的系统体系ID
        /// </summary>
        public string ReferenceId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 是否设置完整
        /// </summary>
        public bool IsCompleteSetup { get; set; }
    }
}
