using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ConsumerTagMainEntity
    /// </summary>
    public partial class ConsumerTagMainEntity
    {
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// TagId
        /// </summary>
        public string TagId { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
    }
}
