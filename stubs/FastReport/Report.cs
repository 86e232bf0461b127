// Stand-in for FastReport (the report engine that fills an .frx template and exports it): Report. No template engine
// is available here: a prepared report is the registered data, and an export writes it as text, a table a block
// (table name, column titles, a line a row, tab-separated), to the file named.
using System;
using System.Data;
using System.IO;
using System.Text;

namespace FastReport
{
    /// <summary>
    /// 报表
    /// </summary>
    public class Report : IDisposable
    {
        private DataSet data = new DataSet();
        private string template;

        /// <summary>
        /// 载入模板
        /// </summary>
        public void Load(string fileName)
        {
            template = Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// 注册数据
        /// </summary>
        public void RegisterData(DataSet dataSet)
        {
            data = dataSet;
        }

        /// <summary>
        /// 生成报表
        /// </summary>
        public bool Prepare()
        {
            return data.Tables.Count > 0;
        }

        /// <summary>
        /// 导出
        /// </summary>
        public void Export(Export.ExportBase export, string fileName)
        {
            var sb = new StringBuilder();
            sb.AppendLine(template);
            foreach (DataTable table in data.Tables)
            {
                sb.AppendLine(table.TableName);
                var names = new string[table.Columns.Count];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = table.Columns[i].ColumnName;
                }
                sb.AppendLine(string.Join("\t", names));
                foreach (DataRow row in table.Rows)
                {
                    sb.AppendLine(string.Join("\t", row.ItemArray));
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }

        public void Dispose()
        {
            data = null;
        }
    }
}

namespace FastReport.Export
{
    /// <summary>
    /// 导出方式
    /// </summary>
    public abstract class ExportBase
    {
    }
}

namespace FastReport.Export.Pdf
{
    /// <summary>
    /// 导出为 PDF
    /// </summary>
    public class PDFExport : ExportBase
    {
    }
}
