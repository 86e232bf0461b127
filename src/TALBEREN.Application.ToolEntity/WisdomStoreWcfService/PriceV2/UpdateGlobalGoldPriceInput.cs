using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 地区金价保存请求
    /// </summary>
    public partial class UpdateGlobalGoldPriceInput
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 全局金价
        /// </summary>
        public List<ClientGlobalPriceModel> ClientGlobalPrices { get; set; }
    }
}
