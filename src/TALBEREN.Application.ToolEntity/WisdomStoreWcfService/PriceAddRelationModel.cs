using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户标价机制开放关系
    /// </summary>
    public partial class PriceAddRelationModel
    {
        /// <summary>
        /// 标价机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 大类ID
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 开放标识（1 开放）
        /// </summary>
        public int? PriceAddMark { get; set; }
    }
}
