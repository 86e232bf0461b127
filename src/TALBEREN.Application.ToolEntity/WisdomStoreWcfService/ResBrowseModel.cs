namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 浏览记录数
    /// </summary>
    public class ResBrowseModel
    {
        /// <summary>
        /// 类别：1 微金，2 足金
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// 记录数
        /// </summary>
        public int RowCnt { get; set; }
    }
}
