using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TALBEREN.Application.ToolService.WisdomStore
{
    /// <summary>
    /// 客户售价方案的成色（V2）
    /// </summary>
    [Table("TalberenZJ_ClientV2AddPriceMain")]
    public class ClientV2AddPriceMain
    {
        #region 实体成员
        /// <summary>
        /// 成色加价ID
        /// </summary>
        [Key]
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 应用
        /// </summary>
        public int AppId { get; set; }
        /// <summary>
        /// 客户ID（0为模板）
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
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
        /// 审核标志
        /// </summary>
        public int CheckMark { get; set; }
        #endregion
    }
}
