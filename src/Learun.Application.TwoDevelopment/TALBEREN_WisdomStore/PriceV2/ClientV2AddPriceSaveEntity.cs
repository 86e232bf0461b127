using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商城V2价格体系
    /// </summary>
    [Table("TalberenZJ_ClientV2AddPriceSave")]
    public partial class ClientV2AddPriceSaveEntity
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        [Key]
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 所属客户ID（系统体系为空）
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 价格体系名称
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
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
