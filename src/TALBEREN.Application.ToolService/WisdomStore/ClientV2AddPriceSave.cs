using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TALBEREN.Application.ToolService.WisdomStore
{
    /// <summary>
    /// 客户售价方案（V2）
    /// </summary>
    [Table("TalberenZJ_ClientV2AddPriceSave")]
    public class ClientV2AddPriceSave
    {
        #region 实体成员
        /// <summary>
        /// 方案ID
        /// </summary>
        [Key]
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 方案名称
        /// </summary>
        public string SaveName { get; set; }
        /// <summary>
        /// 应用
        /// </summary>
        public int AppId { get; set; }
        /// <summary>
        /// 系统方案
        /// </summary>
        public int SystemMark { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public int VersionId { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 方案的成色
        /// </summary>
        [NotMapped]
        public List<ClientV2AddPriceMain> AddPriceMains { get; set; }
        #endregion
    }
}
