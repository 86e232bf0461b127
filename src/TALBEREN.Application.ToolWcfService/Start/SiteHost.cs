/*
 * Lives in the site's application domain. Program reaches it through a cross-domain proxy, which
 * is why it derives from MarshalByRefObject. Start optionally points the repository at a database
 * file, runs Global.Application_Start, then opens one WebServiceHost for each (service, contract)
 * pair in Services. Each host gets a WebHttpBinding endpoint, reply descriptions that treat
 * Task<T> as T, a RequestContextBehavior and two exception-handling behaviors.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 站点应用程序域中的宿主：运行 Global.Application_Start，打开每个服务
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        /// <summary>
        /// 服务及其契约：程序中实现 [ServiceContract] 接口的每个类，及消息中心、图搜的替身（stubs/MessageCenter、stubs/PicSearch）
        /// </summary>
        public static readonly (Type Service, Type Contract)[] Services = typeof(SiteHost).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract)
            .SelectMany(t => t.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)).Select(i => (t, i)))
            .Append((typeof(MessageCenter.MessageCenterApi), typeof(MessageCenter.IMessageCenterApi)))
            .Append((typeof(PicSearch.PicSearchApi), typeof(PicSearch.IPicSearchApi)))
            .ToArray();

        /// <summary>
        /// Holds every opened host, keeping a reference to each for the life of this object.
        /// </summary>
        private readonly List<ServiceHost> hosts = new List<ServiceHost>();

        /// <summary>
        /// The database file is set before Application_Start runs and before any host opens. A null
        /// port falls back to the Port setting in config, so the argument "8080" gives port 8080
        /// and no argument gives the configured value.
        /// </summary>
        public int Start(string port, string databaseFile)
        {
            if (!string.IsNullOrEmpty(databaseFile))
            {
                RepositoryFactory.DatabaseFile = databaseFile;
            }
            new StartGlobal().Start();
            int portNo = (port ?? Config.GetValue("Port")).ToInt();
            Config.RunningPort = portNo.ToString();
            foreach (var (service, contract) in Services)
            {
                var host = new WebServiceHost(service, new Uri($"http://127.0.0.1:{portNo}/{service.Name}.svc"));
                //如 IIS 上无会话的绑定：每个请求一个服务实例
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
                var endpoint = host.AddServiceEndpoint(contract, new WebHttpBinding(), "");
                foreach (var operation in endpoint.Contract.Operations)
                {
                    //Task<T> 的操作按 T 回答
                    var returnValue = operation.Messages.Count > 1 ? operation.Messages[1].Body.ReturnValue : null;
                    // Messages[1] is the reply message. Task<ResEntity<QueryRefundOutput>> is
                    // described as ResEntity<QueryRefundOutput>, matching the value that
                    // TaskResultInvoker returns. A plain Task is not generic and is left as it is.
                    if (returnValue?.Type != null && returnValue.Type.IsGenericType && returnValue.Type.GetGenericTypeDefinition() == typeof(Task<>))
                    {
                        returnValue.Type = returnValue.Type.GetGenericArguments()[0];
                    }
                }
                endpoint.Behaviors.Add(new RequestContextBehavior());
                host.Description.Behaviors.Add(new ExceptionBehaviourAttribute(typeof(ExceptionHandler)));
                host.Description.Behaviors.Add(new WCF_ExceptionBehaviourAttribute(typeof(WCF_ExceptionHandler)));
                // Behaviors and description changes must be in place before Open, because the
                // dispatcher is built from the description at that point.
                host.Open();
                hosts.Add(host);
            }
            return portNo;
        }

        /// <summary>
        /// A null lease makes this object live as long as its application domain, so Program's
        /// proxy never expires while the process sleeps.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// 如 IIS 一样运行 Global.Application_Start
        /// </summary>
        private class StartGlobal : Global
        {
            /// <summary>
            /// Calls Global's Application_Start with this instance as sender and empty event args.
            /// </summary>
            public void Start()
            {
                Application_Start(this, EventArgs.Empty);
            }
        }
    }
}
