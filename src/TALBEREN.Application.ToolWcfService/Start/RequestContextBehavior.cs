/*
 * Acts both as an endpoint behavior and as a message inspector for that endpoint. Applying it to
 * an endpoint registers the same instance as the inspector and wraps every operation invoker. For
 * each request it sets HttpContext.Current to a new context built from the message's To address,
 * so code that reads HttpContext works outside IIS. Before each reply it forces a Connection:
 * close header. The wrapped invoker waits for operations that return a Task and answers with the
 * task's result.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 如 IIS 一样给每个请求一个 HttpContext，并让返回 Task 的操作回答其结果
    /// </summary>
    public class RequestContextBehavior : IEndpointBehavior, IDispatchMessageInspector
    {
        /// <summary>
        /// Returns null, so BeforeSendReply always receives a null correlationState.
        /// </summary>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            var uri = request.Headers.To;
            HttpContext.Current = new HttpContext(new WorkerRequest(uri));
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // 每个回答后关闭其连接：Mono 的 HttpListener 在 15 秒后关闭保持的连接，WCF 随后读取已关闭连接的地址而使整个进程结束
            object property;
            // A reply may arrive without an HTTP response property; one is created so the
            // Connection header is set on every reply.
            if (!reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property))
            {
                reply.Properties[HttpResponseMessageProperty.Name] = property = new HttpResponseMessageProperty();
            }
            ((HttpResponseMessageProperty)property).Headers[HttpResponseHeader.Connection] = "close";
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
            foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                // Only the synchronous Invoke path unwraps tasks; InvokeBegin and InvokeEnd pass
                // through to the inner invoker unchanged.
                operation.Invoker = new TaskResultInvoker(operation.Invoker);
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly Uri uri;

            public WorkerRequest(Uri uri) : base(uri.AbsolutePath.TrimStart('/'), uri.Query.TrimStart('?'), new StringWriter())
            {
                this.uri = uri;
            }

            /// <summary>
            /// Gives back the path with its leading slash and query, e.g. "/A.svc/Op?x=1", which
            /// the trimmed page and query passed to the base class no longer hold.
            /// </summary>
            public override string GetRawUrl() => uri.PathAndQuery;
        }

        private class TaskResultInvoker : IOperationInvoker
        {
            private readonly IOperationInvoker inner;

            public TaskResultInvoker(IOperationInvoker inner)
            {
                this.inner = inner;
            }

            public bool IsSynchronous => inner.IsSynchronous;

            public object[] AllocateInputs() => inner.AllocateInputs();

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                var result = inner.Invoke(instance, inputs, out outputs);
                if (result is Task task)
                {
                    // Blocks the dispatch thread until the task ends. GetResult rethrows a faulted
                    // task's exception itself rather than an AggregateException. The answer is the
                    // task's Result, or null when the runtime task type has no Result property.
                    task.GetAwaiter().GetResult();
                    result = task.GetType().GetProperty("Result")?.GetValue(task);
                }
                return result;
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => inner.InvokeBegin(instance, inputs, callback, state);

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => inner.InvokeEnd(instance, out outputs, result);
        }
    }
}
