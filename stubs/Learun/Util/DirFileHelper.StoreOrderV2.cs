// Stand-in for Learun.Util.DirFileHelper.RunPdftoXls (a PDF-to-Excel converter run as an outside program): the report is
// kept as it is, beside the PDF, under the .xls name that the caller uploads.
using System.IO;

namespace Learun.Util
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static partial class DirFileHelper
    {
        /// <summary>
        /// PDF 转 Excel，返回 Excel 文件路径
        /// </summary>
        public static string RunPdftoXls(string pdfPath)
        {
            string xls = Path.ChangeExtension(pdfPath, ".xls");
            File.Copy(pdfPath, xls, true);
            return xls;
        }
    }
}
