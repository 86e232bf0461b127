// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference):
// OrderApiClient, the members the store's orders version 2 need, from the ERP's own tables in the program's database.
using System.Linq;
using zbs_Client_References.ICyteVexDataApiServiceReference;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class OrderApiClient
    {
        /// <summary>
        /// 购物车商品的校验结果：有条码的商品须在 ERP 库存中（启用）才有效
        /// </summary>
        private static WinError CartError(ErpCartEntity cart)
        {
            bool inStock = string.IsNullOrEmpty(cart.Barcode)
                || Db().FindList<ErpStockEntity>(t => t.Barcode == cart.Barcode).Any(t => t.EnabledMark != 0);
            return new WinError
            {
                CartId = cart.CartId,
                Barcode = cart.Barcode,
                Code = inStock ? 0 : 1,
                Msg = inStock ? "" : "商品已售罄"
            };
        }
    }
}
