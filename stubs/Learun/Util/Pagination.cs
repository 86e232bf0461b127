// Stand-in for Learun.Util (Learun framework): Pagination, the paging parameters of a list query.
namespace Learun.Util
{
    /// <summary>
    /// 分页参数
    /// </summary>
    public class Pagination
    {
        /// <summary>
        /// 每页行数
        /// </summary>
        public int rows { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 排序列（可多个，逗号分隔，各自可带 asc/desc）
        /// </summary>
        public string sidx { get; set; }
        /// <summary>
        /// 排序类型（作用于最后一个排序列）
        /// </summary>
        public string sord { get; set; }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int records { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int total
        {
            get
            {
                if (records > 0 && rows > 0)
                {
                    return records % rows == 0 ? records / rows : records / rows + 1;
                }
                return 0;
            }
        }
    }
}
