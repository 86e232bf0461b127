/*
 * Maps a clarity grade to its position in a fixed best-to-worst list, for use in sorting.
 */
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 钻石净度排序
    /// </summary>
    public static class ClaritysSort
    {
        /// <summary>
        /// P1–P3 are included, so the list has 15 grades.
        /// </summary>
        private static readonly string[] Order = { "FL", "IF", "VVS1", "VVS2", "VS1", "VS2", "SI1", "SI2", "SI3", "I1", "I2", "I3", "P1", "P2", "P3" };

        /// <summary>
        /// 净度的排序号（未知净度排最后）
        /// </summary>
        public static int GetSortCode(string clarity)
        {
            // Null is treated as empty. The text is trimmed and upper-cased, so " si2" gives 7.
            int i = Array.IndexOf(Order, (clarity ?? "").Trim().ToUpper());
            // Unknown grades get 15 and sort after every listed grade.
            return i < 0 ? Order.Length : i;
        }
    }
}
