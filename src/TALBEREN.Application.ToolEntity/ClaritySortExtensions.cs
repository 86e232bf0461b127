/*
 * Turns a diamond clarity grade into a sort number, best grade first.
 */
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 钻石净度排序
    /// </summary>
    public static class ClaritySortExtensions
    {
        /// <summary>
        /// Order is best to worst, and a grade's index is its sort code.
        /// </summary>
        private static readonly string[] Grades = { "FL", "IF", "VVS1", "VVS2", "VS1", "VS2", "SI1", "SI2", "SI3", "I1", "I2", "I3" };

        /// <summary>
        /// 净度等级的排序号（越高等级越小，未知等级排最后）
        /// </summary>
        public static int GetSortCode(this string clarity)
        {
            // The input is trimmed and compared without regard to case. A null clarity matches
            // nothing.
            int index = Array.FindIndex(Grades, g => string.Equals(g, clarity?.Trim(), StringComparison.OrdinalIgnoreCase));
            // Unknown grades get 12, the array length. For example, "vs1 " gives 4.
            return index < 0 ? Grades.Length : index;
        }
    }
}
