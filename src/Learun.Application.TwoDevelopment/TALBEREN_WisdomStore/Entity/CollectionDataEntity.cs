using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CollectionDataEntity
    /// </summary>
    [Table("TJ_WisdomStore_CollectionData")]
    public partial class CollectionDataEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// AppId
        /// </summary>
        public int? AppId { get; set; }
        /// <summary>
        /// CustomerSonId
        /// </summary>
        public string CustomerSonId { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// DataValue
        /// </summary>
        public string DataValue { get; set; }
        /// <summary>
        /// DicId
        /// </summary>
        public int? DicId { get; set; }
    }
}
