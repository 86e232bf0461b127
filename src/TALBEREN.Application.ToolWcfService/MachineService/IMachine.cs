/*
 * Declares the web service contract for store devices: registering and updating a device, checking
 * a device code, device self-check, listing the devices tied to a store, saving running logs,
 * uploading, listing and deleting scanned images, and making a QR code. Each operation except
 * DoWork is a JSON POST with a wrapped request. The body is therefore an object with one member
 * per parameter, named after it, such as {"data": {...}}. GetCustomerMachine takes no parameter,
 * so nothing in its body selects the store. SiteHost hosts each class that implements this
 * contract on its own WebHttpBinding endpoint.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    [ServiceContract(Name = "IMachine", Namespace = "api.store.example")]
    public interface IMachine
    {
        /// <summary>
        /// DoWork has no WebInvoke attribute, so it gets the web binding's default request and
        /// response settings rather than the JSON ones the other operations declare; it takes and
        /// returns nothing.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 注册门店设备
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("注册门店设备")]
        ResValueEntity<string> RegisterMachineMain(ReqDevice data);

        /// <summary>
        /// 校验设备码是否已注册
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("校验设备码是否已注册")]
        ResValueEntity<bool> CheckMachineCode(ReqMachineEntity data);

        /// <summary>
        /// 修改设备信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改设备信息")]
        ResEntity<ResMachineMain> UpdateMachineMain(ReqDevice data);

        /// <summary>
        /// 设备自检（保存在线状态和边缘日志）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("设备自检")]
        ResValueEntity<string> MachineSelfCheck(AccountSearch data);

        /// <summary>
        /// 获取门店关联的设备列表（console页面展示）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店关联的设备列表")]
        ResListEntity<List<ResMachineMain>> GetMachineMain(ReqPagingData data);

        /// <summary>
        /// 获取当前门店关联的设备
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取当前门店关联的设备")]
        ResEntity<ResMachineMain> GetCustomerMachine();

        /// <summary>
        /// 保存设备运行日志
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存设备运行日志")]
        ResValueEntity<bool> SaveMachineRunningLog(ReqMachineRunningLog data);

        /// <summary>
        /// 设备扫描图片上传
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("设备扫描图片上传")]
        ResValueEntity<bool> ScanUpload(ReqScanUpload data);

        /// <summary>
        /// 获取设备扫描图片记录
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取设备扫描图片记录")]
        ResListEntity<List<ResMachineImgLog>> GetMachineImgLogList(ReqMachineImgLog data);

        /// <summary>
        /// 删除设备扫描图片记录
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除设备扫描图片记录")]
        ResValueEntity<bool> DeleteMachineImgLog(ReqDeleteMachineImgLog data);

        /// <summary>
        /// 生成二维码（Base64的PNG图片）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("生成二维码")]
        ResValueEntity<string> GetQrCode(ReqGetQrCode data);
    }
}
