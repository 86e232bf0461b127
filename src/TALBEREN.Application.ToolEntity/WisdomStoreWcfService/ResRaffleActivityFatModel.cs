using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResRaffleActivityFatModel
    /// </summary>
    public partial class ResRaffleActivityFatModel
    {
        /// <summary>
        /// ActivityTaskModels
        /// </summary>
        public List<ResActivityTaskModel> ActivityTaskModels { get; set; }
        /// <summary>
        /// RaffleActivityModel
        /// </summary>
        public ResRaffleActivityModel RaffleActivityModel { get; set; }
        /// <summary>
        /// ActivityAwardsModels
        /// </summary>
        public List<ResActivityAwardsModel> ActivityAwardsModels { get; set; }
    }
}
