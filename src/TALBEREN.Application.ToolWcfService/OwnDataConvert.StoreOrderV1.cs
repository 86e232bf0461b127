/*
 * Adds a shorter ResToCartList overload that forwards to the wider overload with the store-setting
 * and customer arguments left empty.
 */
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvert
    {
        /// <summary>
        /// 购物车转换（不限定店铺搜索设置与客户）
        /// </summary>
        public static List<ResPlusCartList> ResToCartList(List<ResWinCartList> ResWinCartList, List<ResProductList> productLists, List<ResProductStockList> productStockLists, int Device, SearchExpendModel searchExpendModel = null)
        {
            // The three nulls fill the parameters between Device and searchExpendModel;
            // searchExpendModel is passed on as given, including its default of null.
            return ResToCartList(ResWinCartList, productLists, productStockLists, Device, null, null, null, searchExpendModel);
        }
    }
}
