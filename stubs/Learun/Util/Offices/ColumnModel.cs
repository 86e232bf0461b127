// Stand-in for Learun.Util (Learun framework): ColumnModel, a column of an Excel export.
namespace Learun.Util
{
    /// <summary>
    /// 导出列
    /// </summary>
    public class ColumnModel
    {
        /// <summary>
        /// 列名（DataTable 的列）
        /// </summary>
        public string Column { get; set; }
        /// <summary>
        /// Excel 列标题
        /// </summary>
        public string ExcelColumn { get; set; }
        /// <summary>
        /// 列类型（Image 为图片）
        /// </summary>
        public string ColumnType { get; set; }
        /// <summary>
        /// 行高
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 列宽
        /// </summary>
        public int Width { get; set; }
    }
}
