/*
 * Closes WeChat Pay orders, issues and queries refunds, writes an order-state cache entry and
 * exports a consumption report for a store client. Each public method verifies the caller, either
 * directly or through getWxPay, and keeps the outcome in the shared client field, which
 * TjCommon.GetUser and later steps read. Payment calls look up merchant credentials (merchant id,
 * secret key, serial number) in StoreWxPayinfo records and copy them onto the request before
 * handing it to _WXPayment. CloseWxPayOrder finds that record by the caller's merchant id, while
 * the refund methods use getWxPay, which finds it through the customer's app id. GetReportPath
 * fills a FastReport template with order data, exports a PDF, converts it, uploads the result to
 * Aliyun OSS and returns its URL.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using System;
using System.Data;
using System.Reflection;
using System.ServiceModel.Activation;
using System.Threading.Tasks;
using WeChatThirdPartyService;
using ZBS.Aliyun;
using Learun.Util;
using Learun.Cache.Factory;
using Learun.Cache.Base;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using Newtonsoft.Json;
using FastReport;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Util.WXPayment;
using Newtonsoft.Json.Linq;
using System.Linq;
using Learun.Util;
using WeChatThirdPartyService.WXPayment;
using System.Xml;
using Learun.Application.TwoDevelopment;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using System.Xml;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.IO;
using Newtonsoft.Json;
using System;
using WeChatThirdPartyService.WXPayment;
using System.Threading.Tasks;
using Learun.Util;
using Learun.Cache.Factory;
using zbs_Client_References.ICyteVexOrderApiServiceReference;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using ZBS.Aliyun;
using System.Data;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreOrderV2 : IStoreOrderV2
    {
        #region 声明
        /// <summary> redis缓存 </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary> 拿金订单接口 </summary>
        /// <summary> 云中心 </summary>
        /// <summary> 客户端订单  </summary>
        /// <summary> 订单明细表  </summary>
        public static StoreClientOrderEntryTocIBLL orderEntryTocIBLL = null;
        #endregion


        #region 核销订单 取消订单
        /// <summary>
        /// Returns quietly, with the Task completing normally, when verification fails or no
        /// StoreWxPayinfo row matches data.MchId. Only the first matching row is used.
        /// </summary>
        public async Task CloseWxPayOrder(CloseWxPayOrderInput data)
        {
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
                return;
            //1.获取支付参数
            var wxPayinfoEntity = new StoreWxPayinfoBLL().GetList(new { MchId = data.MchId }.ToJson()).ToList().FirstOrDefault();
            if (wxPayinfoEntity == null)
            {
                return;
            }
            var storeConsumerPayLogIBLL = new StoreConsumerPayLogBLL();
            // Of all pay log rows for the order, the newest by CreateDate is taken, so an order
            // with several logs has only its latest one updated.
            var consumerPayLogEntity = storeConsumerPayLogIBLL.GetList(new { OrderNo = data.OrderNo }.ToJson()).ToList().OrderByDescending(n => n.CreateDate).FirstOrDefault();
            // The log is marked and saved before the close request is sent. A missing log does not
            // stop the close.
            if (consumerPayLogEntity != null)
            {
                consumerPayLogEntity.PayMark = 4; //更新已退款
                storeConsumerPayLogIBLL.SaveEntity(consumerPayLogEntity.PayLogId, consumerPayLogEntity);
            }
            // Credentials always come from the stored configuration and overwrite whatever the
            // caller put in these fields.
            data.MerchantId = wxPayinfoEntity.MchId;
            data.PrivateKey = wxPayinfoEntity.SecretKey;
            data.SerialNo = wxPayinfoEntity.SerialNo;
            await _WXPayment.CloseOrder(data);
        }

        
        /// <summary> 微信退款 </summary>
        public async Task<ResEntity<WxPayRefundOutput>> WxPayRefund(WxPayRefundInput data)
        {
            // getWxPay does this method's caller verification. A failed verification and a missing
            // merchant configuration therefore both return the same "payment info not found"
            // failure.
            var result = new ResEntity<WxPayRefundOutput>().Create();
            var watch = CommonHelper.TimerStart();
            var wxPay = getWxPay();
            if (wxPay == null)
            {
                result.Code = EnumCode.Failure;
                result.Msg = "支付信息不存在";
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            // A null request is replaced by an empty one so the credentials can still be set on
            // it.
            if (data == null)
            {
                data = new WxPayRefundInput();
            }

            data.MerchantId = wxPay.MerchantId;
            data.PrivateKey = wxPay.PrivateKey;
            data.SerialNo = wxPay.SerialNo;
            var response = await _WXPayment.Refund(data);
            // A non-empty code in the gateway response marks an error, and message carries its
            // text. An empty code counts as success, and the whole response is returned as Data,
            // with Costtime left unset on that path.
            if (!string.IsNullOrEmpty(response.code))
            {
                result.Code = EnumCode.Failure;
                result.Msg = response.message;
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            result.Data = response;
            return result;
        }

        /// <summary> 微信退款查询 </summary>
        public async Task<ResEntity<QueryRefundOutput>> QueryWxPayRefund(QueryWxPayRefundInput data)
        {
            // Same flow as WxPayRefund, except that the raw gateway response is logged as JSON
            // before its code is checked, so failed queries are logged as well.
            var result = new ResEntity<QueryRefundOutput>().Create();
            var watch = CommonHelper.TimerStart();
            var wxPay = getWxPay();
            if (wxPay == null)
            {
                result.Code = EnumCode.Failure;
                result.Msg = "支付信息不存在";
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            if (data == null)
            {
                data = new QueryWxPayRefundInput();
            }

            data.MerchantId = wxPay.MerchantId;
            data.PrivateKey = wxPay.PrivateKey;
            data.SerialNo = wxPay.SerialNo;
            var response = await _WXPayment.QueryRefund(data);

            Utils.Info("INFO", "QueryRefund ==>>> " + JsonConvert.SerializeObject(response));

            if (!string.IsNullOrEmpty(response.code))
            {
                result.Code = EnumCode.Failure;
                result.Msg = response.message;
                result.Costtime = CommonHelper.TimerEnd(watch);
                return result;
            }
            result.Data = response;
            return result;
        }

        #region 私有方法
        /// <summary> 获取微信支付配置 </summary>
        private WXPayModel getWxPay()
        {
            // Overwrites the shared client field, which the refund methods depend on because they
            // do not verify on their own. Null is returned on every failure without saying which
            // step failed.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
                return null;
            var user = TjCommon.GetUser(client);
            //获取公众平台商户配置
            var WeChatIBLL = new ZJCommonInfo(client).GetCustomerAPPMainModel(new StoreBaseEntity { CustomerId = user.CustomerId }, null);
            if (WeChatIBLL.Code != EnumCode.Success || WeChatIBLL.Data.IsEmpty())
            {
                return null;
            }

            // Matches the payment configuration by app id and takes the first row if several share
            // it.
            var wxPayinfoEntity = new StoreWxPayinfoBLL().GetList(new { APPId = WeChatIBLL.Data.APPMainId}.ToJson()).ToList().FirstOrDefault();
            if (wxPayinfoEntity == null)
            {
                //未配置支付商户
                return null;
            }

            // The stored SecretKey is mapped to PrivateKey. Callers copy all three fields onto
            // their own request.
            var wxPayModel = new WXPayModel
            {
                MerchantId = wxPayinfoEntity.MchId,
                PrivateKey = wxPayinfoEntity.SecretKey,
                SerialNo = wxPayinfoEntity.SerialNo
            };

            return wxPayModel;

        }

        #endregion

        #endregion

        #region 订单缓存状态接口

        /// <summary> 删除TOC门店订单缓存接口 </summary>
        /// <param name="data">参数,目前参数为：OrderId</param>
        /// <returns></returns>
        public ResEntity UpOrderStateTemp(ReqEditOrder data)
        {
            // A failed verification returns null rather than an error result, so callers have to
            // handle a null response.
            ResEntity result = new ResEntity();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
                return null;
            var user = TjCommon.GetUser(client);
            try
            {
                // The key is scoped per customer and order. For example, customer code C01 and
                // order 88 give ToolWcfService_StoreOrder_OrderState_C01_88.
                if (data.OrderId.IsNotEmpty())
                {
                    //删除订单服务状态
                    string key = "ToolWcfService_StoreOrder_OrderState_" + user.CustomerEnCode + "_" + data.OrderId;
                    // Stores an entry for this key through the stack cache, passing "3" and an
                    // expiry two days from now. The entry is written, not removed.
                    redisCache.WriteCache<string>("3", key, DateTime.Now.AddDays(2));
                }
                else
                {
                    // Only Msg is set here. Code keeps the ResEntity default.
                    result.Msg = "参数缺失，更新失败！";
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded on the result together with the request as JSON instead
                // of being rethrown.
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return result;
        }
        #endregion

        #region 获取访问报表链接
        /// <summary> 获取访问报表链接 </summary>
        /// <param name="data">参数：订单ID|类型消费(客服)...</param>
        /// <returns>路径Path</returns>
        public ResValueEntity<string> GetReportPath(ReqReportModel data)
        {
            ResValueEntity<string> result = new ResValueEntity<string>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                // Unlike UpOrderStateTemp, a failed verification comes back as an error result
                // that carries the client's status.
                result.Error(client);
                return result;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                // OrderId becomes part of a local file name and of the OSS object key. A request
                // is therefore rejected if OrderId contains any character invalid in a file name,
                // including path separators, or if either id is empty.
                if (data.UniqueId.IsEmpty() || data.OrderId.IsEmpty() || data.OrderId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    result.Msg = "请求参数不能为空!";
                    result.Costtime = CommonHelper.TimerEnd(watch);
                    result.Code = EnumCode.Failure;
                    return result;
                }
                // Only the consumReport type produces output. Any other ReportType returns with
                // Data unset and no error.
                var user = TjCommon.GetUser(client);
                //消费订单
                if (data.ReportType == "consumReport")
                {
                    //1.查询订单基本信息
                    DataTable OrderEntityTable = storeClientOrderTocIBLL.GetOrder(data.OrderId, user.CustomerId, data.UniqueId).ToJson().ToTable();

                    //2.查询订单明细
                    DataTable OrderEntryTable = orderEntryTocIBLL.GetOrderEntitiesByQuery(new { OrderId = data.OrderId }.ToJson()).ToJson().ToTable();

                    // The order header and its entries are turned into DataTables through a JSON
                    // round trip and added header first. They are then registered with the
                    // XSReport.frx template.
                    DataSet dt = new DataSet();
                    dt.Tables.Add(OrderEntityTable);
                    dt.Tables.Add(OrderEntryTable);
                    var report = new Report();
                    string filename = AppDomain.CurrentDomain.BaseDirectory + "\\Template\\PrintTemplate\\XSReport.frx";
                    report.Load(filename);
                    report.RegisterData(dt);
                    // Prepare builds the report pages from the registered data, so it has to run
                    // after RegisterData and before Export.
                    report.Prepare();
                    // The PDF is named by the order id, so two requests for the same order write
                    // to the same file.
                    string fileN = AppDomain.CurrentDomain.BaseDirectory + "\\Template\\OrderCSV\\" + data.OrderId + ".pdf";
                    FastReport.Export.Pdf.PDFExport pdfExport = new FastReport.Export.Pdf.PDFExport();
                    report.Export(pdfExport, fileN);
                    report.Dispose();
                    // The extension of the converted file's path decides the uploaded key. For
                    // example, a returned path ending in .XLS for order 123 gives
                    // OrderCSV/123.xls.
                    var path = DirFileHelper.RunPdftoXls(fileN);
                    string bucketName = Config.GetValue("bucketName");
                    string type = Path.GetExtension(path).ToLower();
                    string fileNames = "OrderCSV/" + data.OrderId + type;
                    AliyunOSS.PutObject(bucketName, fileNames, path);
                    // Only the intermediate PDF is deleted here.
                    if (File.Exists(fileN))
                    {
                        File.Delete(fileN);
                    }
                    // The returned link is the configured aliossUrl joined directly to the object
                    // key, so that setting has to end with a separator.
                    result.Data = Config.GetValue("aliossUrl") + fileNames;
                }

            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Elapsed time is recorded on every path that reaches this point, including caught
            // errors.
            result.Costtime = CommonHelper.TimerEnd(watch);

            return result;
        }

        #endregion
    }
}
