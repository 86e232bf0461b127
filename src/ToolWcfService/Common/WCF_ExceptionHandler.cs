/*
 * Hooks into WCF error handling: ProvideFault turns any unhandled exception into a JSON ResEntity
 * reply with HTTP 200. HandleError logs the exception's details through the Error logger. WCF
 * builds the reply through ProvideFault, so logging in HandleError does not change what the client
 * receives.
 */
using TALBEREN.Application.ToolEntity;
using Learun.Loger;
using Learun.Util;
using System;
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Web;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class WCF_ExceptionHandler : IErrorHandler
    {

        private Log _logger = LogFactory.GetLogger("Error");
        public bool HandleError(Exception ex)
        {
            LogMessage logMessage = new LogMessage();
            logMessage.OperationTime = DateTime.Now;
            logMessage.Url = HttpContext.Current.Request.RawUrl;
            logMessage.Class = ex.TargetSite.Name;
            logMessage.Host = Net.Host;
            logMessage.Browser = Net.Browser;
            //递归取最内层异常信息
            SetExMessage(logMessage, ex);
            string msg = new LogFormat().ExceptionFormat(logMessage);
            _logger.Error(msg);

            // Returning true tells WCF the error is handled, so it does not abort the session or
            // instance context.
            return true;
        }

        private void SetExMessage(LogMessage logMessage, Exception ex)
        {
            // Descends to the innermost exception whose Message, Source and StackTrace are all
            // set. If an inner exception lacks any of them, the current exception's details are
            // logged instead.
            if (ex.InnerException != null)
            {
                if (ex.InnerException.Message != null && ex.InnerException.Source != null && ex.InnerException.StackTrace != null)
                {
                    SetExMessage(logMessage, ex.InnerException);
                    return;
                }
            }
            logMessage.ExceptionInfo = ex.Message;
            logMessage.ExceptionSource = ex.Source;
            logMessage.ExceptionRemark = ex.StackTrace;
        }

        public void ProvideFault(Exception ex, MessageVersion version, ref Message msg)
        {
            ResEntity resEntity = new ResEntity();
            resEntity.Code = EnumCode.数据操作错误;
            resEntity.Msg = ex.Message;
            msg = Message.CreateMessage(version, "", resEntity, new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ResEntity)));

            //设置返回的内容为json格式
            var wbff = new WebBodyFormatMessageProperty(WebContentFormat.Json);
            msg.Properties.Add(WebBodyFormatMessageProperty.Name, wbff);

            //设置状态码返回的为OK
            var rmp = new HttpResponseMessageProperty();
            // The status stays 200 even on failure, so clients must read the Code field in the
            // body to detect an error.
            rmp.StatusCode = HttpStatusCode.OK;
            rmp.Headers[HttpResponseHeader.ContentType] = "application/json";
            //设置编码
            rmp.Headers[HttpResponseHeader.ContentEncoding] = "utf-8";
            //设置头信息
            msg.Properties.Add(HttpResponseMessageProperty.Name, rmp);
        }
    }
}
