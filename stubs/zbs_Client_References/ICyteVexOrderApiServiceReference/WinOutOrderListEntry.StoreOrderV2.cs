// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class WinOutOrderListEntry
    {
        /// <summary>
        /// 下单时的商品资料（JSON：BuyCategoryId 等）
        /// </summary>
        public string PartGoodsJson { get; set; }
    }
}
