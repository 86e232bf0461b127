/*
 * Returns the OtherFeePrice of the record that dataService.GetMaxFeeProduct picks for the request.
 * It first updates the shared client field from an optional header and runs TjCommon.GetUser on
 * it. Any exception is recorded on the response instead of being thrown.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Util;
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Newtonsoft.Json;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {


        /// <summary>
        /// 获取最大折扣加上配货费
        /// </summary>
        /// <param name="data"></param>
        public ResValueEntity<double> GetMaxWorkFee(ReqPriceAddModel data = null, RequestHead<ClientEntity> Client = null)
        {
            ResValueEntity<double> res = new ResValueEntity<double>().Create();
            try
            {
                // A passed header replaces the shared client field, so later calls also see it;
                // without one, the earlier client stays in use.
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
                // The request data is serialized as JSON into the error message so the failing
                // input can be traced.
                res.Error(new Exception(err.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // The same response object comes back on success and on error, so callers check it
            // rather than catching exceptions.
            return res;
        }
    }
}
