// Stand-in for Learun.Util (Learun framework): ExcelHelper, the Excel export. Report export is an outside product; this
// stand-in writes the sheet as tab-separated text (which Excel opens): the title, the column titles, then a line a row.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// Excel 导出
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// 导出到内存流：标题、列标题、每行数据（只导出 ColumnEntity 里的列）
        /// </summary>
        public static MemoryStream ExportMemoryStream(DataTable dtSource, ExcelConfig excelConfig)
        {
            var columns = excelConfig.ColumnEntity.Where(c => dtSource.Columns.Contains(c.Column)).ToList();
            var text = new StringBuilder();
            text.Append(excelConfig.Title).Append("\r\n");
            text.Append(string.Join("\t", columns.Select(c => c.ExcelColumn))).Append("\r\n");
            foreach (DataRow row in dtSource.Rows)
            {
                text.Append(string.Join("\t", columns.Select(c => Cell(row[c.Column])))).Append("\r\n");
            }
            var ms = new MemoryStream();
            byte[] bytes = new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes(text.ToString())).ToArray();
            ms.Write(bytes, 0, bytes.Length);
            ms.Flush();
            ms.Position = 0;
            return ms;
        }

        private static string Cell(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            return value.ToString().Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
        }
    }
}
