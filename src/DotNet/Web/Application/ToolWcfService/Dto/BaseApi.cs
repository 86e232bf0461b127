/*
 * Gives API classes a lazily created per-type logger, plus private helpers that turn exceptions
 * into formatted error log entries and optional error mails. NewWriteLog and WriteLog both fill a
 * LogMessage, format it with LogFormat.ExceptionFormat and write it at error level. They differ
 * only in how deep they follow inner exceptions.
 */
using System;
using System.Web;
using Learun.Util;
using Learun.DataBase.Repository;
using Learun.Loger;
using Learun.Application.Base.SystemModule;
using Newtonsoft.Json;
using System.ServiceModel.Web;
using Learun.Application.Base;
using Learun.Cache.Factory;
using System.ServiceModel;
using Newtonsoft.Json.Linq;
using TALBEREN.Application.ToolEntity;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace TALBEREN.Application.ToolWcfService.Common
{
    /// <summary>
    /// api基础
    /// </summary>
    public class BaseApi
    {
        #region 属性

        private Log _logger;

        /// <summary>
        /// 日志
        /// </summary>
        public Log Logger
        {
            // Created on first access and then cached; the name comes from the runtime type's full
            // name, so each derived API class logs under its own name.
            get { return _logger ?? (_logger = LogFactory.GetLogger(GetType().ToString())); }
        }
        #endregion

        #region 异常记录

        /// <summary>
        /// 日志记录器记录日志
        /// </summary>
        /// <param name="ex"></param>
        private static void NewWriteLog(Exception ex)
        {
            var logger = LogFactory.GetLogger("WcfApi");
            // Reads the URL from HttpContext.Current, so this needs a live HTTP request; Class is
            // set to the name of the method that threw.
            LogMessage logMessage = new LogMessage
            {
                OperationTime = DateTime.Now,
                Url = HttpContext.Current.Request.RawUrl,
                Class = ex.TargetSite.Name,
                Host = Net.Host,
                Browser = Net.Browser
            };
            SetExMessage(logMessage, ex);
            var log = new LogFormat().ExceptionFormat(logMessage);
            logger.Error(log);
        }

        /// <summary>
        /// 递归判断日志内容
        /// </summary>
        /// <param name="logMessage">日志实体</param>
        /// <param name="ex">异常实体</param>
        private static void SetExMessage(LogMessage logMessage, Exception ex)
        {
            // Recurses only into an inner exception whose message, source and stack trace are all
            // set. Example: A wraps B, which wraps C; if all are complete, C's details are logged,
            // but if C has no stack trace, recursion stops at B.
            if (ex.InnerException != null && ex.InnerException.Message != null && ex.InnerException.Source != null &&
                ex.InnerException.StackTrace != null)
            {
                SetExMessage(logMessage, ex.InnerException);
                return;
            }
            logMessage.ExceptionInfo = ex.Message;
            logMessage.ExceptionSource = ex.Source;
            logMessage.ExceptionRemark = ex.StackTrace;
        }

        /// <summary>
        /// 异常记录
        /// </summary>
        /// <param name="ex"></param>
        private void WriteLog(Exception ex)
        {
            var logger = LogFactory.GetLogger("workflowapi");
            var e = ex;

            LogMessage logMessage = new LogMessage
            {
                OperationTime = DateTime.Now,
                Url = "learunwebapi",
                Class = "learunwebapi",
                Ip = Net.Ip,
                Host = Net.Host,
                Browser = Net.Browser
            };
            // Follows at most one level of inner exception: for A wrapping B wrapping C, B's
            // details are logged.
            if (e.InnerException == null)
            {
                logMessage.ExceptionInfo = e.Message;
                logMessage.ExceptionSource = e.Source;
                logMessage.ExceptionRemark = e.StackTrace;
            }
            else
            {
                logMessage.ExceptionInfo = e.InnerException.Message;
                logMessage.ExceptionSource = e.InnerException.Source;
                logMessage.ExceptionRemark = e.InnerException.StackTrace;
            }
            var log = new LogFormat().ExceptionFormat(logMessage);
            logger.Error(log);
        }

        /// <summary>
        /// 发邮件通人
        /// </summary>
        /// <param name="body"></param>
        private void SendMail(string body)
        {
            if (Config.GetValue("ErrorToMail").ToBool())
            {
                var tittle = Config.GetValue("SystemName");
                var toUser = Config.GetValue("RereceiveErrorMail");
                // Hyphens are removed from the body before sending; the subject is the SystemName
                // setting followed by a fixed suffix.
                MailHelper.Send("error-report@mail.example", $"{tittle} - 发生异常", body.Replace("-", ""), "UTF-8", true,false);
            }
        }

        #endregion 
    }



}
