namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 附加费子项
    /// </summary>
    public partial class StoreCommonPriceSonAddBLL : WisdomStoreBLL<CommonPriceSonAddEntity>
    {
    }
}
