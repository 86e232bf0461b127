namespace TALBEREN.Application.ToolWcfService
{
    // 以下为查询条件对象（序列化为 queryJson 传给 BLL）

    /// <summary>
    /// 查询条件：专题类型
    /// </summary>
    internal class SpecialTypeQuery<T>
    {
        /// <summary>
        /// The value is fixed at construction. Property names become the keys of the serialized
        /// queryJson, so renaming one changes the query the BLL receives.
        /// </summary>
        public SpecialTypeQuery(T specialTypeId) { SpecialTypeId = specialTypeId; }

        /// <summary>
        /// 专题类型ID
        /// </summary>
        public T SpecialTypeId { get; }
    }

    /// <summary>
    /// 查询条件：收藏人
    /// </summary>
    internal class CollectorQuery<T>
    {
        /// <summary>
        /// The same holds for CollectorId: its name is the JSON key of the condition.
        /// </summary>
        public CollectorQuery(T collectorId) { CollectorId = collectorId; }

        /// <summary>
        /// 收藏人ID
        /// </summary>
        public T CollectorId { get; }
    }

    /// <summary>
    /// 查询条件：有效标志
    /// </summary>
    internal class EnabledMarkQuery<T>
    {
        public EnabledMarkQuery(T enabledMark) { EnabledMark = enabledMark; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public T EnabledMark { get; }
    }

    /// <summary>
    /// 查询条件：微信号与客户
    /// </summary>
    internal class WechatCustomerQuery<T1, T2>
    {
        /// <summary>
        /// Both values go into one object, so a single serialized query carries both conditions
        /// together.
        /// </summary>
        public WechatCustomerQuery(T1 wechatId, T2 customerId) { WechatId = wechatId; CustomerId = customerId; }

        /// <summary>
        /// 微信号
        /// </summary>
        public T1 WechatId { get; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public T2 CustomerId { get; }
    }
}
