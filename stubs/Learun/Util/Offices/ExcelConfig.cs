// Stand-in for Learun.Util (Learun framework): ExcelConfig, the settings of an Excel export.
using System.Collections.Generic;

namespace Learun.Util
{
    /// <summary>
    /// 导出设置
    /// </summary>
    public class ExcelConfig
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 标题字体
        /// </summary>
        public string TitleFont { get; set; }
        /// <summary>
        /// 标题字号
        /// </summary>
        public short TitlePoint { get; set; }
        /// <summary>
        /// 是否按内容调整列宽
        /// </summary>
        public bool IsAllSizeColumn { get; set; }
        /// <summary>
        /// 标题合并的列数
        /// </summary>
        public int MergeTitle { get; set; }
        /// <summary>
        /// 合并的列数
        /// </summary>
        public int MergeColumn { get; set; }
        /// <summary>
        /// 导出的列
        /// </summary>
        public List<ColumnModel> ColumnEntity { get; set; }
    }
}
