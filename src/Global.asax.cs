/*
 * Sets up the application at startup. Application_Start reads the Senparc CO2NET and Weixin
 * settings from the web config, registers the CO2NET global services, and then registers Weixin on
 * top of them. It calls a shared workaround routine last. The request, session, error and shutdown
 * handlers have empty bodies.
 */
using Autofac;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.Base;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using Senparc.CO2NET;
using Senparc.CO2NET.RegisterServices;
using Senparc.Weixin;
using Senparc.Weixin.Entities;
using System;
using System.Collections.Concurrent;
using System.Security.Policy;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            var senparcSetting = SenparcSetting.BuildFromWebConfig(true);
            // The registration this returns is passed to the Weixin registration below, so this
            // line must run before it.
            var registerService = Register.UseSenparcGlobal(Senparc.CO2NET.RegisterServices.RegisterService.Start(senparcSetting), false);
            var senparcWeixinSetting = SenparcWeixinSetting.BuildFromWebConfig(true);
            // Needs both the global registration and the base setting built above.
            WeixinRegister.UseSenparcWeixin(registerService, senparcWeixinSetting, senparcSetting);

            // Runs only after all Senparc registration has finished.
            CommonTool.DoWorkaround();
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Left empty, so requests get no extra handling here.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
