/*
 * Adds authentication and connection headers to every outgoing HTTP request before passing it down
 * the handler chain. The request head given to the constructor is read on each send, so later
 * changes to its Token, AppId, Time or Sign show up on later requests. Credential headers are
 * added first, then Accept, User-Agent and keep-alive headers.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Operat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using System.ServiceModel.Web;
using TALBEREN.Application.ToolService;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 长连接处理器
    /// </summary>
    public class HttpLongHandler : DelegatingHandler
    {
        public RequestHead<ClientEntity> msgHead = new RequestHead<ClientEntity>();

        public HttpLongHandler(RequestHead<ClientEntity> Client)
        {
            msgHead = Client;
        }

        /// <summary>
        /// Headers are added rather than set, so a request that already has any of these names gets
        /// a second value.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            BuildAsync(request);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            request.Headers.Add("User-Agent", "C# App");
            request.Headers.Add("Connection", "keep-alive");
            request.Headers.Add("Keep-Alive", "timeout=60");
            // Forwarding only works once an InnerHandler has been assigned to this handler.
            return await base.SendAsync(request, cancellationToken);
        }
        #region 请求头
        /// <summary>
        /// 请求头
        /// </summary>
        /// <param name="request"></param>
        protected void BuildAsync(HttpRequestMessage request)
        {
            // Token must not be null, because ToString is called on it.
            request.Headers.Add("Token", msgHead.Token.ToString());
            request.Headers.Add("AppId", msgHead.AppId);
            request.Headers.Add("Time", msgHead.Time);
            request.Headers.Add("Sign", msgHead.Sign);
        }
        #endregion
    }
}
