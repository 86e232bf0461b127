namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店零售（plus）开通
    /// </summary>
    public class ClientCustomerPlusBLL : StoreQueryBLL<ClientCustomerPlusEntity>
    {
    }
}
