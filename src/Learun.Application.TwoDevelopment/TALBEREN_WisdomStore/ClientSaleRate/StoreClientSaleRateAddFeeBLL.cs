namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店零售金分段工费
    /// </summary>
    public class StoreClientSaleRateAddFeeBLL : WisdomStoreBLL<ClientSaleRateAddFeeEntity>
    {
    }
}
