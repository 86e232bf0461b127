/*
 * Three client-facing service endpoints follow the same pattern. Each checks the caller with
 * VerificationHelp and stores the result in the instance field client. On failure it returns that
 * error straight away. Otherwise it times the work, passes client.Data.CustomerId to
 * business-layer classes, and wraps the result with a message and Costtime. GetAPPSkinStyleToC
 * combines the customer's skin record, style parameters and a theme-colour configuration into one
 * model. SetBusinessHours validates the time strings before it delegates to DataCenterV2.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Cache.Redis;
using Learun.DataBase.Repository;
using Learun.Util;
using Learun.Util.Operat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService : IClientService
    {
        #region 前端微商城获取APP换肤样式
        /// <summary>
        /// 前端微商城获取APP换肤样式
        /// </summary>
        /// <returns></returns>
        public ResEntity<APPSkinStyleToCModel> GetAPPSkinStyleToC()
        {
            ResEntity<APPSkinStyleToCModel> rep = new ResEntity<APPSkinStyleToCModel>();
            try
            {
                APPSkinStyleToCModel result = new APPSkinStyleToCModel();

                // Later steps read CustomerId from this field, so it must be set before any data
                // access.
                client = new VerificationHelp().Verification();
                if (client.Code != EnumCode.请求成功)
                {
                    rep.Error(client);
                    return rep;
                }

                var watch = CommonHelper.TimerStart();
                ZJCommonInfo zJCommon = new ZJCommonInfo(client);
                var todo = new StoreAPPSkinStyleDetailBLL();
                // The customer's skin record supplies SystemMark for the style queries and
                // APPSkinId for the theme-colour lookup.
                var customerStyle = zJCommon.GetResCustomerAPPSkin(new { CustomerId = client.Data.CustomerId }.ToJson(), client, false);
                var todoInfo = todo.GetAPPSkinStyleToC(client.Data.CustomerId, customerStyle.SystemMark);
                // When no style exists, an empty model is still returned with the success message.
                if (todoInfo.IsNotEmpty())
                {
                    result.StyleId = todoInfo.StyleId;
                    result.StyleCode = todoInfo.CategoryId;
                    var paramList = todo.GetAPPSkinStyleItem(client.Data.CustomerId, customerStyle.SystemMark);
                    var storeBar = paramList.Where(n => n.ParamKey == "StoreSignBar").FirstOrDefault();
                    int storeBarValue = 0;
                    // A null ParamValue falls back to DefaultValue, and unparsable text leaves 0.
                    // For example, ParamValue "2" gives 2, null with DefaultValue "1" gives 1, and
                    // "abc" gives 0.
                    int.TryParse(storeBar.ParamValue == null ? storeBar.DefaultValue : storeBar.ParamValue, out storeBarValue);
                    result.ShopTipsType = storeBarValue;
                    var navBar = paramList.Where(n => n.ParamKey == "NavigationBar").FirstOrDefault();
                    int navBarValue = 0;
                    int.TryParse(navBar.ParamValue == null ? navBar.DefaultValue : navBar.ParamValue, out navBarValue);
                    result.NavigationType = navBarValue;
                    var styleColorResult = new CommonAPPSkinDetailBLL();
                    // Only the entry whose ScenesId is "APPSkinStyleInfo" matters here. Its ValueA
                    // holds the chosen theme-colour code.
                    var styleSetting = styleColorResult.GetResAPPSkins(null, new { APPSkinId = customerStyle.APPSkinId }.ToJson()).Where(t => t.ScenesId == "APPSkinStyleInfo").FirstOrDefault();
                    if (styleSetting.IsNotEmpty())
                    {
                        //先查询主题样式颜色分类下的多种样式
                        StoreCommonConfigDetailBLL storeCommon = new StoreCommonConfigDetailBLL();
                        // This matches the chosen code against ParameterCode among the detail rows
                        // of one fixed configuration.
                        CommonConfigDetailEntity detailEntity = storeCommon.GetList(new { ConfigId = "4FD97C6D-10C0-4D3D-9D71-F51C90C7AAC9" }.ToJson()).Where(n => n.ParameterCode == styleSetting.ValueA).FirstOrDefault();
                        //若不存在，则设置为默认第一个样式
                        if (detailEntity.IsEmpty())
                        {
                            // If the chosen code is not found, the row with the lowest SortCode is
                            // used instead.
                            detailEntity = storeCommon.GetList(new { ConfigId = "4FD97C6D-10C0-4D3D-9D71-F51C90C7AAC9" }.ToJson()).OrderBy(n => n.SortCode).FirstOrDefault();
                        }
                        // ParameterValue is JSON and is deserialized into the colour model.
                        result.ThemeColor = detailEntity.ParameterValue.ToObject<ThemeColorModel>();
                    }
                    // Every parameter except ThemeColor is listed, ordered by SortCode.
                    // StoreSignBar and NavigationBar also stay in this list.
                    result.Items = paramList.Where(n => n.ParamKey != "ThemeColor").Select(n => new APPSkinStyleTocItem()
                    {
                        ParamKey = n.ParamKey,
                        SortCode = n.SortCode,
                        Title = n.Title
                    }).OrderBy(n => n.SortCode).ToList();
                }

                rep.Data = result;
                // Costtime is set only on the success path here. The catch block leaves it unset.
                rep.Costtime = CommonHelper.TimerEnd(watch);
                rep.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                // Only the message is kept, with ";ErrData:" appended, and the method name is
                // passed alongside.
                rep.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            return rep;
        }
        #endregion

        #region  3）设置营业时间
        /// <summary>
        ///3）设置营业时间
        /// </summary>
        /// <returns></returns>
        public ResValueEntity<bool> SetBusinessHours(SetBusinessHoursInput input)
        {

            ResValueEntity<bool> rep = new ResValueEntity<bool>();


            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                rep.Error(client);
                return rep;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                //校验时间
                bool isStartTimeCorrect = TimeSpan.TryParse(input.StartTime, out TimeSpan starttime); bool isEndTimeCorrect = TimeSpan.TryParse(input.EndTime, out TimeSpan endTime);

                if (!(isStartTimeCorrect && isEndTimeCorrect))
                {
                    rep.Data = false;
                    rep.Msg = "请选择正确的时间区间！";
                    return rep;
                }
                // A range that crosses midnight, such as "22:00" to "02:00", is rejected here as
                // start after end.
                if (starttime > endTime)
                {
                    rep.Data = false;
                    rep.Msg = "结束时间不能小于开始时间！";
                    return rep;
                }
                else if (starttime.Equals(endTime))
                {
                    rep.Data = false;
                    rep.Msg = "时间区间不能一样！";
                    return rep;
                }

                // Validation early returns leave Costtime unset, because they return before the
                // timer is stopped.
                rep.Data = new DataCenterV2().SetBusinessHours(input, client.Data.CustomerId);
                rep.Msg = "操作成功！";

            }
            catch (Exception ex)
            {
                rep.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            // This runs after the catch, so errors thrown inside the try also report elapsed time.
            rep.Costtime = CommonHelper.TimerEnd(watch);
            return rep;
        }
        #endregion

        #region 4）	获取营业时间
        /// <summary>
        ///4）获取营业时间
        /// </summary>
        /// <returns></returns>
        public ResEntity<BusinessHoursOutput> GetBusinessHours()
        {
            ResEntity<BusinessHoursOutput> rep = new ResEntity<BusinessHoursOutput>();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.请求成功)
            {
                rep.Error(client);
                return rep;
            }
            var watch = CommonHelper.TimerStart();
            try
            {
                rep.Data = new DataCenterV2().GetBusinessHours(client.Data.CustomerId);
                rep.Msg = "操作成功！";

            }
            catch (Exception ex)
            {
                rep.Error(new Exception(ex.Message + ";ErrData:"), MethodBase.GetCurrentMethod().Name);
            }
            rep.Costtime = CommonHelper.TimerEnd(watch);
            return rep;
        }
        #endregion
        #region
        /// <summary>
        /// Static, so one cache instance is created at type initialization and shared by all
        /// service instances.
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        /// <summary>
        /// Read from configuration once, when the type is initialized.
        /// </summary>
        public static string IsLog = Config.GetValue("IsLog");
        #endregion
    }
}
