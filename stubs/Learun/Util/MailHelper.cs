// Stand-in for Learun.Util.MailHelper (Learun framework, SMTP mail): a mail is written as a text file into the folder
// named by the appSetting "MailLocalFolder" (no SMTP server here).
using System;
using System.IO;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// 邮件发送
    /// </summary>
    public static class MailHelper
    {
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="to">收件人</param>
        /// <param name="subject">主题</param>
        /// <param name="body">正文</param>
        /// <param name="encoding">编码</param>
        /// <param name="isBodyHtml">正文是否 HTML</param>
        /// <param name="enableSsl">是否 SSL</param>
        public static bool Send(string to, string subject, string body, string encoding, bool isBodyHtml, bool enableSsl)
        {
            var folder = Config.GetValue("MailLocalFolder");
            if (string.IsNullOrEmpty(folder))
                throw new InvalidOperationException("appSetting MailLocalFolder is not set");
            if (folder.StartsWith("~/") && System.Web.HttpContext.Current != null)
                folder = System.Web.HttpContext.Current.Server.MapPath(folder);
            Directory.CreateDirectory(folder);
            var text = $"To: {to}\r\nSubject: {subject}\r\nContent-Type: {(isBodyHtml ? "text/html" : "text/plain")}; charset={encoding}\r\n\r\n{body}";
            File.WriteAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N") + ".eml"), text, Encoding.GetEncoding(encoding));
            return true;
        }
    }
}
