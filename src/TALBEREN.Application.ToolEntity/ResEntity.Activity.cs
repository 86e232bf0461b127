namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果（带对象数据，活动服务用到的成员）
    /// </summary>
    public partial class ResEntity<T>
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public int RecordCount { get; set; }
    }
}
