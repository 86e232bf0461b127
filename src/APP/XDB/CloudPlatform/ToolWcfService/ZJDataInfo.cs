using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Entity;
using TALBEREN.Application.ToolWcfService.InterfaceBus.Entitys.Req;
using TALBEREN.Application.ToolWcfService.InterfaceBus.Entitys.Res;
using TALBEREN.Application.ToolWcfService.Interfaces;
using Learun.Util;
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.LogicCenters.DataUsageService;
using TALBEREN.Application.ToolWcfService.LogicCenters.DataUsageService.Entity;
using TALBEREN.Application.ToolWcfService.LogicCenters.DataUsageService.InterfaceBus.Entitys.Res;
using TALBEREN.Application.ToolWcfService.LogicCenters.DataUsageService.Interfaces;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    public class ZJDataInfo
    {
        public static DataCenter dataService;

        private RequestHead<ClientEntity> client;

        /// <summary>
        /// 获取最大折扣加上配货费
        /// </summary>
        /// <param name="data"></param>
        public ResValueEntity<double> GetMaxWorkFee(ReqPriceAddModel data = null, RequestHead<ClientEntity> Client = null)
        {
            ResValueEntity<double> res = new ResValueEntity<double>().Create();
            try
            {
                if (Client != null)
                {
                    client = Client;
                }
                Common.TjCommon.GetUser(client);
                var result = dataService.GetMaxFeeProduct(data);
                res.Data = result.OtherFeePrice;
            }
            catch (Exception err)
            {
                res.Error(new Exception(err.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
    }
}
