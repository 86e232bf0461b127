using Autofac;
using TALBEREN.Application.ToolDataRepository;
using TALBEREN.Application.ToolWcfService.BackstageManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.CodeLibManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.FinishedGoodsManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.GoldGramNorm;
using TALBEREN.Application.ToolWcfService.BackstageManage.GoldTypeAllocationManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.Home;
using TALBEREN.Application.ToolWcfService.BackstageManage.LabelPrint;
using TALBEREN.Application.ToolWcfService.BackstageManage.LoopInMana;
using TALBEREN.Application.ToolWcfService.BackstageManage.LoopOutManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.MainData;
using TALBEREN.Application.ToolWcfService.BackstageManage.ManaDepot;
using TALBEREN.Application.ToolWcfService.BackstageManage.Mana_PricingMechanism;
using TALBEREN.Application.ToolWcfService.BackstageManage.MonitorGold;
using TALBEREN.Application.ToolWcfService.BackstageManage.OrderManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.Other;
using TALBEREN.Application.ToolWcfService.BackstageManage.PlusManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.PriceAdd;
using TALBEREN.Application.ToolWcfService.BackstageManage.PricingMechanism;
using TALBEREN.Application.ToolWcfService.BackstageManage.ProductInventory;
using TALBEREN.Application.ToolWcfService.BackstageManage.ProductManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.RawMaterialManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.ReceiptSwapManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.ReportManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.StyleManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.TryStockManage;
using TALBEREN.Application.ToolWcfService.BackstageManage.WhImport;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.EntitySeal;
using TALBEREN.Application.ToolWcfService.ExternalApi;
using TALBEREN.Application.ToolWcfService.InlayManage.AllocationManage;
using TALBEREN.Application.ToolWcfService.InlayManage.InStockManage;
using TALBEREN.Application.ToolWcfService.InlayManage.IQCManage;
using TALBEREN.Application.ToolWcfService.InlayManage.ProductBomManage;
using TALBEREN.Application.ToolWcfService.InlayManage.ProductManage;
using TALBEREN.Application.ToolWcfService.InlayManage.StockInventory;
using TALBEREN.Application.ToolWcfService.InlayManage.StockManage;
using TALBEREN.Application.ToolWcfService.InlayManage.StockTransferManage;
using TALBEREN.Application.ToolWcfService.PlusStoreCartOrder;
using TALBEREN.Application.ToolWcfService.SaleOut;
using TALBEREN.Application.ToolWcfService.ShowBoardManage;
using TALBEREN.Application.ToolWcfService.WarehouseManage;
using TALBEREN.ToolWcfService;
using TALBEREN.ToolWcfService.InlayManage.InstockOrderManage;
using TALBEREN.WeChat.Application.WeChatRepository;
using Learun.Application.Base;
using Learun.Application.Base.SystemModule;
using Learun.Application.Organization;
using Learun.Application.TwoDevelopment;
using Learun.Cache.Factory;
using Learun.Cache.IRedisHelper;
using Learun.Cache.Redis;
using Learun.DataBase.Repository;
using Learun.DataBase.SqlSugar;
using Learun.Util;
using Learun.Utilities;
using Senparc.CO2NET;
using Senparc.CO2NET.RegisterServices;
using Senparc.Weixin;
using Senparc.Weixin.Entities;
using Senparc.Weixin.WxOpen.Entities;
using System;
using System.Collections.Concurrent;
using System.Security.Policy;
using zbs_Client_References.ITongYongLogApiServiceReference;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
            var senparcSetting = SenparcSetting.BuildFromWebConfig(true);
            var registerService = Register.UseSenparcGlobal(Senparc.CO2NET.RegisterServices.RegisterService.Start(senparcSetting), false);
            var senparcWeixinSetting = SenparcWeixinSetting.BuildFromWebConfig(true);
            WeixinRegister.UseSenparcWeixin(registerService, senparcWeixinSetting, senparcSetting);

            CommonTool.DoWorkaround();
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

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
