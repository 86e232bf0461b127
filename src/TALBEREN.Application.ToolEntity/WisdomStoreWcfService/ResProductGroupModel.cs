using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductGroupModel
    /// </summary>
    public partial class ResProductGroupModel
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// ClassificationName
        /// </summary>
        public string ClassificationName { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// CategoryItemId
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// CategoryItemName
        /// </summary>
        public string CategoryItemName { get; set; }
        /// <summary>
        /// TagId
        /// </summary>
        public double? TagId { get; set; }
        /// <summary>
        /// TagName
        /// </summary>
        public string TagName { get; set; }

        /// <summary>
        /// GoldTypeName
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// TagItemId
        /// </summary>
        public string TagItemId { get; set; }
        /// <summary>
        /// TagItemName
        /// </summary>
        public string TagItemName { get; set; }
    }
}
