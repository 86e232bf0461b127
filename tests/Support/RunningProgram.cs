/*
 * Starts the service executable under mono as a child process, on a loopback port the OS picks and
 * against a new SQLite file, then waits for it to print its listening line. Tests call it over
 * HTTP through Post, which signs each request with the Web.config AppSecret, and write to its
 * database directly through Sql. Dispose kills the child and deletes the file; a failed start also
 * ends in Dispose.
 */
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace TALBEREN.Application.ToolWcfService.Tests.Support
{
    /// <summary>
    /// The real program, started as its README starts it, on a free loopback port with a fresh database file.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        /// <summary>
        /// Resolved four folders up from the test assembly's folder, so it only works when the
        /// tests run from their build output; the executable and Web.config are both found under
        /// it.
        /// </summary>
        public static readonly string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src"));

        private readonly Process process;

        public int Port { get; }

        public string DatabaseFile { get; }

        public string AppSecret { get; } = Setting("AppSecret");

        public RunningProgram()
        {
            // Binding to port 0 makes the OS choose a free port; the listener is stopped at once
            // so the child can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The GUID in N format is 32 hex digits with no hyphens, so each instance gets its own
            // file.
            DatabaseFile = Path.Combine(Path.GetTempPath(), "wisdomstore-test-" + Guid.NewGuid().ToString("N") + ".db");
            process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(Site, "bin/TALBEREN.Application.ToolWcfService.exe")}\" {Port} \"{DatabaseFile}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Standard error is redirected, so it is drained in the background and thrown away; if
            // it were left unread, a full pipe could block the child.
            process.ErrorDataReceived += (s, e) => { };
            process.BeginErrorReadLine();
            var started = process.StandardOutput.ReadLineAsync();
            // Startup succeeds only if the first stdout line arrives within 90 seconds and starts
            // with "listening"; end of stream gives null and also fails.
            if (!started.Wait(TimeSpan.FromSeconds(90)) || started.Result == null || !started.Result.StartsWith("listening"))
            {
                // The child is killed and the file removed here, because a constructor that throws
                // leaves no object for the fixture to dispose.
                Dispose();
                throw new InvalidOperationException("the program did not start: " + (started.IsCompleted ? started.Result : "timed out"));
            }
        }

        /// <summary>
        /// A setting of the site's Web.config.
        /// </summary>
        public static string Setting(string key)
        {
            return XDocument.Load(Path.Combine(Site, "Web.config")).Descendants("add")
                .First(e => (string)e.Attribute("key") == key).Attribute("value").Value;
        }

        /// <summary>
        /// The server's clock as TjCommon.Gettime reads it.
        /// </summary>
        public static int Now()
        {
            return (int)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
        }

        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Posts {"data": data} to a service operation with signed headers, as a client does, and reads the JSON answer.
        /// </summary>
        public JObject Post(string service, string operation, object data = null, string token = "", string appId = "21", int? time = null, string sign = null)
        {
            string t = (time ?? Now()).ToString();
            // The whole joined string, AppSecret included, is uppercased before hashing. For token
            // "", appId "21" and time 1000, the hashed text is "TOKEN=APPID=21TIME=1000APPSECRET="
            // followed by the secret in capitals. Passing time or sign lets a test send a stale or
            // wrong signature.
            sign = sign ?? Md5(("Token=" + token + "AppId=" + appId + "Time=" + t + "AppSecret=" + AppSecret).ToUpper());
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Headers["Token"] = token;
                client.Headers["AppId"] = appId;
                client.Headers["Time"] = t;
                client.Headers["Sign"] = sign;
                string body = data == null ? "{}" : JsonConvert.SerializeObject(new { data });
                // UploadString sends a POST; a non-success HTTP status throws WebException rather
                // than returning, and the answer must be a JSON object for JObject.Parse.
                return JObject.Parse(client.UploadString($"http://127.0.0.1:{Port}/{service}.svc/{operation}", body));
            }
        }

        /// <summary>
        /// Runs SQL on the program's database, as a user puts data in with sqlite3.
        /// </summary>
        public int Sql(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + DatabaseFile))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            try
            {
                // The process can exit between this check and Kill, which then throws
                // InvalidOperationException; the catch ignores that case.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            // File.Delete does not throw if the file is already gone.
            File.Delete(DatabaseFile);
        }
    }
}
