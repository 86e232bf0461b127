// Stand-in for Learun.DataBase.Repository (Learun framework, over SQL Server by Entity Framework): RepositoryFactory,
// here the repository over a SQLite file named by a Web.config connection string.
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;

namespace Learun.DataBase.Repository
{
    /// <summary>
    /// 定义仓储模型工厂
    /// </summary>
    public class RepositoryFactory
    {
        /// <summary>
        /// 默认的连接字符串名称
        /// </summary>
        public const string DefaultConnectionName = "BaseDb";

        /// <summary>
        /// 设置后，每个连接字符串名称都使用这一个数据库文件（由程序的启动参数设置）
        /// </summary>
        public static string DatabaseFile { get; set; }

        /// <summary>
        /// 定义仓储
        /// </summary>
        /// <param name="connString">Web.config 中连接字符串的名称，缺省为 BaseDb</param>
        public IRepository BaseRepository(string connString = null)
        {
            return new Repository(GetDatabaseFile(connString));
        }

        /// <summary>
        /// 取连接字符串名称对应的数据库文件的完整路径（相对路径以站点目录为起点）
        /// </summary>
        /// <param name="connString">连接字符串名称</param>
        public static string GetDatabaseFile(string connString)
        {
            string file = DatabaseFile;
            if (string.IsNullOrEmpty(file))
            {
                string name = string.IsNullOrEmpty(connString) ? DefaultConnectionName : connString;
                var setting = ConfigurationManager.ConnectionStrings[name];
                string connectionString = setting != null ? setting.ConnectionString : (name.Contains("=") ? name : null);
                if (connectionString == null)
                {
                    throw new ArgumentException("Web.config 中没有名为 " + name + " 的连接字符串", "connString");
                }
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object source;
                if (!builder.TryGetValue("Data Source", out source) || string.IsNullOrEmpty(source as string))
                {
                    throw new ArgumentException("连接字符串 " + name + " 没有 Data Source", "connString");
                }
                file = (string)source;
            }
            if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            }
            return Path.GetFullPath(file);
        }
    }
}
