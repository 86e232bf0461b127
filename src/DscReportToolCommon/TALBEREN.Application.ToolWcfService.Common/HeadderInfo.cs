/*
 * Reads the Token, AppId, Time and Sign headers of the current web request into a TokenEntity when
 * constructed. It must be created inside a web-bound WCF operation, because it reads
 * WebOperationContext.Current. Any failure while reading is swallowed, so fields not reached stay
 * at their defaults.
 */
#region

using System.Net;
using System.ServiceModel.Web;
using TALBEREN.Application.ToolEntity;
using Learun.Util;
using System;
#endregion

namespace TALBEREN.Application.ToolWcfService.Common
{
    /// <summary>
    /// 获得请求头部
    /// </summary>
    public class HeadderInfo
    {
        private TokenEntity tokenEntiry = new TokenEntity();
        public HeadderInfo()
        {
            var iReq = WebOperationContext.Current.IncomingRequest;
            WebHeaderCollection header = iReq.Headers;
            try
            {
                // Headers are read in this order. If one throws, the fields after it are left
                // unset.
                tokenEntiry.Token = Extensions.ToString(header["Token"]).Trim();
                tokenEntiry.AppId = Extensions.ToString(header["AppId"]).Trim();
                tokenEntiry.Time = Extensions.ToString(header["Time"]).Trim();
                tokenEntiry.Sign = Extensions.ToString(header["Sign"]).Trim();
            }
            catch
            {

            }
        }

        public TokenEntity GetHender
        {
            get
            {
                // Returns the same instance that the constructor filled in, not a copy.
                return tokenEntiry;
            }
        }
    }
}
