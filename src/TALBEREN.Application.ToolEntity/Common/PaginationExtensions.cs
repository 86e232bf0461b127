/*
 * Converts the interface's Pagination model to Learun.Util.Pagination.
 */
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 分页参数扩展
    /// </summary>
    public static class PaginationExtensions
    {
        /// <summary>
        /// 接口分页参数转 Learun 分页（为空时不分页）
        /// </summary>
        public static Learun.Util.Pagination ComparePage(this TALBEREN.Application.ToolEntity.Common.Pagination pagination)
        {
            // All conversion, including the null case, is done by ConvertObject.ComparePage.
            return ConvertObject.ComparePage(pagination);
        }
    }
}
