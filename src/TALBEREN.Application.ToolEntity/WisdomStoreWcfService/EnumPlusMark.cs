namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格身份
    /// </summary>
    public enum EnumPlusMark
    {
        /// <summary>
        /// Mall
        /// </summary>
        Mall = 0,
        /// <summary>
        /// NoPriceMark
        /// </summary>
        NoPriceMark = 1,
        /// <summary>
        /// PlusMarkIsWholesaler
        /// </summary>
        PlusMarkIsWholesaler = 2,
        /// <summary>
        /// PlusMarkPPS
        /// </summary>
        PlusMarkPPS = 3,
        /// <summary>
        /// SpecialCustomer
        /// </summary>
        SpecialCustomer = 4
    }
}
