namespace TALBEREN.Application.ToolEntity.Common
{
    /// <summary>
    /// 接口分页参数
    /// </summary>
    public class Pagination
    {
        /// <summary>
        /// 页码
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// 每页行数
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string Sidx { get; set; }

        /// <summary>
        /// 排序方式（asc/desc）
        /// </summary>
        public string Sord { get; set; }
    }
}
