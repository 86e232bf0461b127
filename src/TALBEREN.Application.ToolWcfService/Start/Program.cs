/*
 * Starts the service process: finds the site folder above bin and takes a file lock so other
 * processes start one at a time. It then creates the site's ASP.NET application domain with a
 * SiteHost in it, opens the services and blocks forever.
 */
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 启动：如 IIS 一样托管服务（站点目录为 bin 的上一级）
    /// 参数：[端口] [数据库文件]，缺省时端口取 Web.config 的 Port，数据库取连接字符串
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            // Mono 每次建站点应用域时清空其影子复制目录（bin 程序集的复制），运行中的程序随后加载的会被删掉：不清空
            Environment.SetEnvironmentVariable("MONO_ASPNET_NODELETE", "1");
            int port;
            // 影子复制时同一站点同时启动的程序会覆盖彼此正在加载的程序集：按 bin/start.lock 的文件锁依次启动
            using (var starting = new FileStream(Path.Combine(site, "bin", "start.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                // Lock throws IOException while another process holds the byte, so this retries
                // every 50 ms with no limit. The lock is released only when the using block
                // disposes the stream, after the services are open.
                while (true)
                {
                    try
                    {
                        starting.Lock(0, 1);
                        break;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(50);
                    }
                }
                var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);
                port = host.Start(args.Length > 0 ? args[0] : null, args.Length > 1 ? Path.GetFullPath(args[1]) : null);
            }
            Console.WriteLine($"listening on http://127.0.0.1:{port}/");
            // Blocks the main thread indefinitely, keeping the process and its open hosts alive.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
