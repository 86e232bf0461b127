namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果：记录数
    /// </summary>
    public partial class ResEntity
    {
        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount { get; set; }
    }

    /// <summary>
    /// 接口返回结果（带对象数据）：记录数
    /// </summary>
    public partial class ResEntity<T>
    {
    }
}
