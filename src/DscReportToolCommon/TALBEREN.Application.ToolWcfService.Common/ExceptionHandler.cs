/*
 * Turns unhandled WCF service exceptions into a log entry and a fault reply. WCF calls
 * ProvideFault while building the response and HandleError afterwards. HandleError writes the
 * failing method's name, message and stack trace to the "WcfInterface" logger. ProvideFault
 * replaces the reply with a fault that names the method. ProvideFault2 builds a JSON ResEntity
 * reply instead of a fault.
 */
using Learun.Loger;
using Learun.Util;
using System;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class ExceptionHandler : IErrorHandler
    {
        public bool HandleError(Exception ex)
        {
            Log logger = LogFactory.GetLogger("WcfInterface");
            LogMessage logMessage = new LogMessage();
            logMessage.OperationTime = DateTime.Now;
            // The failing method's name is stored in the UserName slot of the log record.
            logMessage.UserName = ex.TargetSite.Name;
            logMessage.ExceptionInfo = ex.Message + "\r\n" + ex.StackTrace;
            string message = new Learun.Loger.LogFormat().ErrorFormat(logMessage);
            logger.Error(message);
            // Returning true tells WCF the error is handled, so it does not abort the session or
            // instance context.
            return true;
        }
        public void ProvideFault(Exception ex, MessageVersion version, ref Message msg)
        {
            // 返回出错信息
            FaultException faultException = new FaultException(string.Format("调用WCF接口 '{0}' 出错，详情：{1}\r\n", ex.TargetSite.Name, ex.Message));
            MessageFault messageFault = faultException.CreateMessageFault();
            // Overwrites the outgoing message, so the client gets this fault in place of any reply
            // built earlier.
            msg = Message.CreateMessage(version, messageFault, faultException.Action);
        }
        public void ProvideFault2(Exception ex, MessageVersion version, ref Message msg)
        {
            var returnData = new TALBEREN.Application.ToolEntity.ResEntity();
            returnData.Code = EnumCode.GLOBALEXCEPTION;
            returnData.Msg = ex.Message;
            // 返回出错信息
            msg = Message.CreateMessage(version, "", returnData, new DataContractJsonSerializer(typeof(TALBEREN.Application.ToolEntity.ResEntity)));
            WebBodyFormatMessageProperty wbmp = new WebBodyFormatMessageProperty(WebContentFormat.Json);
            msg.Properties.Add("WebBodyFormatMessageProperty", wbmp);
            HttpResponseMessageProperty rmp = new HttpResponseMessageProperty();
            // The status is 200 so the client reads the error from Code and Msg in the body, not
            // from the HTTP status.
            rmp.StatusCode = System.Net.HttpStatusCode.OK;
            rmp.Headers[System.Net.HttpResponseHeader.ContentType] = "application/json";
            rmp.Headers[System.Net.HttpResponseHeader.ContentEncoding] = "utf-8";
            msg.Properties.Add(HttpResponseMessageProperty.Name, rmp);
        }
    }
}
