namespace TALBEREN.Application.ToolEntity
{
    public partial class ResEntity<T>
    {
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCount { get; set; }
    }
}
