namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 查询条件
    /// </summary>
    public class AccountSearch
    {
        /// <summary>
        /// 查询字符串（如设备ID、门店客户ID）
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 状态（有效标志）
        /// </summary>
        public int? CheckMark { get; set; }
    }
}
