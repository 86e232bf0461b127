// Stand-in for Learun.Loger (Learun framework, over log4net): Log, a named logger writing text files under the site's Log/ folder.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;

namespace Learun.Loger
{
    /// <summary>
    /// 日志：按日志名与日期写入 站点目录/Log/{名称}_{yyyyMMdd}.log
    /// </summary>
    public class Log
    {
        private static readonly ConcurrentDictionary<string, object> fileLocks = new ConcurrentDictionary<string, object>();
        private readonly string name;

        public Log(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// 调试
        /// </summary>
        public void Debug(object message)
        {
            Write("DEBUG", message);
        }

        /// <summary>
        /// 错误
        /// </summary>
        public void Error(object message)
        {
            Write("ERROR", message);
        }

        /// <summary>
        /// 信息
        /// </summary>
        public void Info(object message)
        {
            Write("INFO", message);
        }

        /// <summary>
        /// 警告
        /// </summary>
        public void Warn(object message)
        {
            Write("WARN", message);
        }

        private void Write(string level, object message)
        {
            DateTime now = DateTime.Now;
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            string file = Path.Combine(folder, name + "_" + now.ToString("yyyyMMdd") + ".log");
            string line = now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine;
            lock (fileLocks.GetOrAdd(file, f => new object()))
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(file, line, Encoding.UTF8);
            }
        }
    }
}
