/*
 * Works like the older HeadderInfo but fills a RequestHead<ClientEntity>. It reads the Token,
 * AppId, Time and Sign headers of the current web request. Construction needs a live
 * WebOperationContext. Errors after the request is fetched are swallowed, which leaves the
 * remaining fields unset.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Util;
using System.Net;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService.Common.Help
{
    public class HeadderInfo
    {
        private RequestHead<ClientEntity> tokenEntiry = new RequestHead<ClientEntity>();
        public HeadderInfo()
        {
            var iReq = WebOperationContext.Current.IncomingRequest;
            WebHeaderCollection header = iReq.Headers;
            try
            {
                // If one header read throws, the catch block leaves it and the headers after it at
                // their defaults.
                tokenEntiry.Token = Extensions.ToString(header["Token"]).Trim();
                tokenEntiry.AppId = Extensions.ToString(header["AppId"]).Trim();
                tokenEntiry.Time = Extensions.ToString(header["Time"]).Trim();
                tokenEntiry.Sign = Extensions.ToString(header["Sign"]).Trim();
            }
            catch
            {

            }
        }

        public RequestHead<ClientEntity> GetHender
        {
            get
            {
                return tokenEntiry;
            }
        }
    }
}
