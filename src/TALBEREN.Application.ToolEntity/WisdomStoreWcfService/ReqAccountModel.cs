namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 钱包流水查询
    /// </summary>
    public class ReqAccountModel
    {
        /// <summary>
        /// 变动类型
        /// </summary>
        public int? ChangeAction { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public string EndDate { get; set; }
    }
}
