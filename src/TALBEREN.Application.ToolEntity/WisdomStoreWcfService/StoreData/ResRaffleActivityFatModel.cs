using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResRaffleActivityFatModel
    /// </summary>
    public class ResRaffleActivityFatModel
    {
        /// <summary>
        /// ActivityAwardsModels
        /// </summary>
        public List<ResActivityAwardsModel> ActivityAwardsModels { get; set; }
        /// <summary>
        /// ActivityTaskModels
        /// </summary>
        public List<ResActivityTaskModel> ActivityTaskModels { get; set; }
        /// <summary>
        /// RaffleActivityModel
        /// </summary>
        public ResRaffleActivityModel RaffleActivityModel { get; set; }
    }
}
