/*
 * Serves a WCF-side helper class's store, app-skin and special-zone queries, putting a Redis cache
 * in front of business-layer (BLL) lookups. Each public method that takes a Client header first
 * copies it into the shared client field. Later calls, including TjCommon.GetUser and methods
 * without a Client parameter such as GetSpecialMainModel, then read that caller. Cache keys are
 * built from the method name plus customer code and query fields, and results are written back for
 * StaticDataExpireTime minutes. ChangeAPPSkin drops the key that GetResCustomerAPPSkin reads, so
 * the next read after a skin change reloads from the database.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Redis;
using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Util;
using Learun.Util.Common;
using Learun.Util.Operat;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Weixin.CommonService;
using OperationSource = Learun.Util.Operat.OperationSource;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        #region 创发小店

        /// <summary>
        /// 获取/获取个人商家角色
        /// </summary>
        /// <param name="data">
        /// 参数：
        /// ChannelId：CreateStore_成为店长申请
        /// </param>
        /// <param name="Client">请求报文头部数据</param>
        /// <returns></returns>
        public ResValueEntity<int> GetCustomerRoleMark(ReqCustomerRole data, RequestHead<ClientEntity> Client = null)
        {
            // Starts at Data 0, so the parameter-error and exception paths report role mark 0
            // unless something later overwrites it.
            ResValueEntity<int> resData = new ResValueEntity<int>().Create();
            // The shared client field is replaced only when a header is passed; with null, the
            // caller from the previous request on this instance stays in effect.
            if (Client != null) client = Client;
            resData.Data = 0;
            try
            {
                ClientEntity clientInfo = TjCommon.GetUser(client);
                // Both the channel and the resolved customer id are required; otherwise no lookup
                // or caching happens and the Fail branch below answers.
                if (data.ChannelId.IsNotEmpty() && clientInfo.CustomerId.IsNotEmpty())
                {
                    // The key is scoped per channel and customer, so each customer's mark for each
                    // channel is cached separately.
                    string redisKey = "ToolWcfService_ClientService_GetCustomerRoleMark_" + data.ChannelId + "_" + clientInfo.CustomerId;
                    ResValueEntity<int> redisGetonlyOne = redisCache.GetCache<ResValueEntity<int>>(redisKey);
                    // Only entries stored with Code 0 count as hits, and only successful results
                    // are ever written under this key.
                    if (redisGetonlyOne != null && redisGetonlyOne.Code == 0)
                    {
                        return redisGetonlyOne;
                    }
                    // Only the first matching role row is used; any further rows for the same
                    // customer and channel are ignored.
                    var ResCustomerRolesCanActive = new CustomerRoleBLL().GetResCustomerRoles(new { CustomerId = clientInfo.CustomerId, ChannelId = data.ChannelId }.ToJson()).FirstOrDefault();
                    // For the IsCustomActive channel, a missing role row means 0, not the default
                    // 1 used for other channels.
                    if (data.ChannelId == "IsCustomActive" && ResCustomerRolesCanActive.IsEmpty())
                    {
                        resData.Data = 0;
                    }
                    else
                    {
                        // For example, ChannelId CreateStore_ with no role row gives Data 1, and a
                        // row with StatusMark 2 gives 2.
                        resData.Data = ResCustomerRolesCanActive?.StatusMark ?? 1;
                    }
                    resData.Code = 0;
                    resData.Msg = "获取成功！";
                    // The result is cached even when it came from the no-row default, so a role
                    // row added later is not seen until the entry expires.
                    redisCache.WriteCache(resData, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    return resData;
                }
                else
                {
                    resData.Code = EnumCode.Fail;
                    resData.Msg = "参数异常，请确认数据无误";
                    resData.Data = 0;
                    return resData;
                }
            }
            catch (Exception ex)
            {
                // The request payload is appended to the message so the logged error shows which
                // input failed; resData keeps Data 0.
                resData.Error(new Exception(ex.Message + $";ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }


        /// <summary>
        /// 微微分销-制作个性化码
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResValueEntity<string> GetMiniProCodeUrl(ReqGetWinMiniProCodeUrlModel data, RequestHead<ClientEntity> Client = null)
        {
            ResValueEntity<string> resData = new ResValueEntity<string>();
            if (Client != null) client = Client;
            try
            {
                ClientEntity clientInfo = TjCommon.GetUser(client);
                if (data != null)
                {
                    // When no page path is supplied, the code points to the start page.
                    data.Url = data.Url.IsNotEmpty() ? data.Url : "pages/start/index";
                    // The scene string is derived from the caller's client data together with the
                    // request, and is passed unchanged to the code generator.
                    data.Scene = TjCommon.GetScene(client.Data, data);
                }

                #region 获取店铺的小程序基本信息

                StoreBaseEntity searchData = new StoreBaseEntity();
                searchData.CustomerId = clientInfo.CustomerId;
                // The app credentials come from the store's own mini-program record for the
                // calling customer; a null result falls into the else branch.
                APPMainEntity customerAppInfo = GetCustomerAPPMainModel(searchData, null)?.Data;

                #endregion
                if (customerAppInfo.IsNotEmpty())
                {
                    // The customer's AppId and AppSecret are used to request the scene code, so
                    // each store gets a code from its own mini program.
                    resData.Data = WxAppletCommon.WxMiniProSceneCode(data.Scene, customerAppInfo.AppId, customerAppInfo.AppSecret, data.Url, clientInfo.CustomerEnCode);
                    // An empty return from the generator is treated as a failed load, although the
                    // app record exists.
                    if (resData.Data.IsEmpty())
                    {
                        resData.Code = EnumCode.Fail;
                        resData.Msg = "小程序二维码加载失败，请重试...";
                    }
                    return resData;
                }
                else
                {
                    // With no app record, the store's mini program is not yet available, and no
                    // code is attempted.
                    resData.Code = EnumCode.Fail;
                    resData.Msg = "小程序正在加急申请中，请等待...";
                    return resData;
                }
            }
            catch (Exception ex)
            {
                resData.Error(new Exception(ex.Message + $";ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }

        #endregion

        #region 新增个性化页面设置

        /// <summary>
        /// 首页背景同步
        /// </summary>
        /// <param name="data">页面设置ID</param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResCommonAPPSkin> ChangeAPPSkin(AccountSearch data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<ResCommonAPPSkin> resData = new ResEntity<ResCommonAPPSkin>().Create();
            if (Client != null) client = Client;
            try
            {
                var linkBLL = new CommonAPPSkinLinkBLL();
                // The skin id is read through a null-conditional, so a null request reaches the
                // check below instead of throwing here.
                var skin = new CommonAPPSkinBLL().GetEntity(data?.SearchString);
                if (skin == null || data == null)
                {
                    resData.Code = EnumCode.Fail;
                    resData.Msg = "皮肤数据不存在，请确认数据无误";
                    return resData;
                }
                // The store's current binding is the first enabled link row for this customer;
                // only that one row is updated.
                var link = linkBLL.GetEntityByField(t => t.StoreCustomerId == client.Data.CustomerId && t.EnabledMark == 1).FirstOrDefault(); //皮肤关联表数据
                if (link != null)
                {
                    // Choosing the already-bound skin returns success with Data null and leaves
                    // the cache untouched.
                    if (link.APPSkinId == data.SearchString)
                    {
                        resData.Code = 0;
                        resData.Msg = "修改完成";
                        resData.Data = null;
                        return resData;
                    }
                    else
                    {
                        link.APPSkinId = data.SearchString;
                        // DeleteMark is reset so a link that was previously marked deleted becomes
                        // active again with the new skin.
                        link.DeleteMark = 0;
                        // Modify runs before the save so the modification audit fields from the
                        // caller are stamped on the row.
                        client.Data.Modify(ref link);
                        new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(link, link.APPSkinLinkId);
                        resData.Code = 0;
                        resData.Msg = "修改完成";
                        LogCommon.GetRequestJson(OperationSource.APPSide, OperationType.Modify, System.Reflection.MethodInfo.GetCurrentMethod().Name, data.ToJson(), $"update APPSkinId to {data.SearchString}");
                    }

                }
                else
                {
                    link = new CommonAPPSkinLinkEntity() { StoreCustomerId = client.Data.CustomerId, APPSkinId = data.SearchString };
                    // Create stamps creation audit fields first, then a new GUID is set as the
                    // link id before saving with an empty key value.
                    client.Data.Create(ref link, true);
                    link.APPSkinLinkId = Guid.NewGuid().ToString();
                    new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(link, "");
                    LogCommon.GetRequestJson(OperationSource.APPSide, OperationType.Modify, System.Reflection.MethodInfo.GetCurrentMethod().Name, link.ToJson(), $"关联 APPSkinId to {data.SearchString}");
                }
                var getResSkin = new ResCommonAPPSkin();
                // The response carries the newly chosen skin mapped into the client-facing model.
                skin.Mapper(ref getResSkin);
                resData.Data = getResSkin;
                // Removing this key forces GetResCustomerAPPSkin to rebuild from the database on
                // its next call for this customer code.
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetResCustomerAPPSkin_{client.Data.CustomerEnCode}");
            }
            catch (Exception ex)
            {
                resData.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            return resData;
        }



        /// <summary>
        /// 获取用户对应平台APP皮肤
        /// </summary>
        /// <param name="Client"></param>
        /// <param name="redisflag"></param>
        /// <returns></returns>
        public ResCommonAPPSkin GetResCustomerAPPSkin(string queryJson, RequestHead<ClientEntity> Client = null, bool redisflag = true)
        {
            ResCommonAPPSkin resData = new ResCommonAPPSkin();
            if (Client != null) client = Client;
            try
            {
                ClientEntity clientInfo = TjCommon.GetUser(client);
                // The key uses CustomerEnCode, which must match the key ChangeAPPSkin removes for
                // invalidation to work.
                var redisKey = $"ToolWcfService_ZJCommonInfo_GetResCustomerAPPSkin_{clientInfo.CustomerEnCode}";
                // redisflag false skips both the cache read and the cache write, so the result
                // always comes from the database.
                if (redisflag)
                {
                    var redisGetData = redisCache.GetCache<ResCommonAPPSkin>(redisKey);
                    if (redisGetData != null)
                    {
                        return redisGetData;
                    }
                }
                CommonAPPSkinBLL service = new CommonAPPSkinBLL();
                var listData = service.GetCustomerAPPSkin(new { CustomerId = client.Data.CustomerId }.ToJson()).ToList();
                // A customer-specific skin is used only when exactly one exists; zero or several
                // fall back to the system default.
                if (listData != null && listData.Count() == 1)
                {
                    resData = listData.OrderBy(t => t.CreateDate)?.FirstOrDefault();
                }
                else
                {
                    // The fallback is the earliest-created system skin flagged IsDefault = 1.
                    resData = service.GetSysAPPSkins(new { IsDefault = 1 }.ToJson(), null).ToList().OrderBy(t => t.CreateDate)?.FirstOrDefault();
                }
                if (redisflag && resData.IsNotEmpty())
                {
                    redisCache.WriteCache(resData, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the caller receives whatever resData held at that
                // point, at first an empty skin object.
                Utils.Info(MethodInfo.GetCurrentMethod().Name, $"ErrMsg:{ex.Message}");
            }
            return resData;
        }

        /// <summary>
        /// 获取/皮肤详细信息列表
        /// </summary>
        /// <returns></returns>
        public List<ResCommonAPPSkinDetail> GetResAPPSkinDetails(Pagination page, string queryJson, RequestHead<ClientEntity> Client = null)
        {
            var resData = new List<ResCommonAPPSkinDetail>();
            if (Client != null) client = Client;
            try
            {
                CommonAPPSkinDetailBLL service = new CommonAPPSkinDetailBLL();
                ClientEntity clientInfo = TjCommon.GetUser(client);
                // Caching is off unless the query names an APPSkinId and nothing below turns it
                // off again.
                bool redisflag = false;
                #region 缓存操作
                var redisKey = $"ToolWcfService_ZJCommonInfo_GetResAPPSkinDetails_{clientInfo.CustomerEnCode}";
                if (queryJson.IsNotEmpty())
                {
                    if (!queryJson.IsEmpty())
                    {
                        JObject queryData = queryJson.ToJObject();
                        if (queryData["APPSkinId"].IsNotEmpty())
                        {
                            redisKey = redisKey + "_" + queryData["APPSkinId"].ToString();
                            redisflag = true;
                        }
                        // A detail-id or scene-id filter disables caching even when APPSkinId is
                        // present, because these later checks override the flag.
                        if (queryData["APPSkinDetailId"].IsNotEmpty())
                        {
                            redisKey = redisKey + "_" + queryData["APPSkinDetailId"].ToString();
                            redisflag = false;
                        }
                        if (queryData["ScenesIds"].IsNotEmpty())
                        {
                            string[] ids = queryData["ScenesIds"].ToString().Split(',');
                            redisKey = redisKey + "_" + string.Join(",", ids);
                            redisflag = false;
                        }
                    }

                    // When paging data is present, only the first five pages are cached. For
                    // example, APPSkinId A with page 2, rows 10, sidx SortCode and sord asc gives
                    // key ..._A_2_10_SortCode_asc. Page 6 is not cached.
                    if (page.IsNotEmpty() && redisflag == true)
                    {
                        if (page.page <= 5 && redisflag == true)
                        {
                            redisKey = redisKey + "_" + page.page.ToString();
                            redisKey = redisKey + "_" + page.rows.ToString();
                            redisKey = redisKey + "_" + page.sidx;
                            redisKey = redisKey + "_" + page.sord;
                            redisflag = true;
                        }
                        else
                        {
                            redisflag = false;
                        }
                    }
                }

                if (redisflag)
                {
                    var redisGetData = redisCache.GetCache<List<ResCommonAPPSkinDetail>>(redisKey);
                    if (redisGetData != null)
                    {
                        return redisGetData;
                    }
                }
                #endregion

                // Pagination is not passed to the service (null is sent), so page only shapes the
                // cache key; the rows come back ordered by SortCode.
                resData = service.GetResAPPSkins(null, queryJson).OrderBy(t => t.SortCode).ToList();
                // Empty lists are not cached, so a skin with no details is re-queried on every
                // call.
                if (redisflag && resData.IsNotEmptyList())
                {
                    redisCache.WriteCache(resData, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                Utils.Info(MethodInfo.GetCurrentMethod().Name, $"ErrMsg:{ex.Message}");
            }
            return resData;
        }

        #endregion

        #region 专区管理

        /// <summary>
        /// 获取专区商品分类信息
        /// </summary>
        /// <param name="data">数据实体</param>
        /// <param name="redisflag">是否走缓存</param>
        /// <returns>单实体</returns>
        public SpecialMainEntity GetSpecialMainModel(ReqSpecialMainModel data, bool redisflag = false)
        {
            try
            {
                // This method has no Client parameter and relies on the shared client field set by
                // an earlier call.
                ClientEntity clientInfo = TjCommon.GetUser(client);
                // A missing id returns null at once, before any cache or database access.
                if (data.SpecialMainId.IsEmpty())
                {
                    return null;
                }
                // The key contains only SpecialMainId, while the database query below also filters
                // by CustomerId.
                var redisKey = $"ToolWcfService_ZJCommonInfo_GetSpecialMainModel_{data.SpecialMainId}";
                if (redisflag)
                {
                    var redisGetData = redisCache.GetCache<SpecialMainEntity>(redisKey);
                    if (redisGetData != null)
                    {
                        return redisGetData;
                    }
                }
                StoreSpecialMainBLL service = new StoreSpecialMainBLL();
                var mainInfo = service.GetEntityByQuery(new { SpecialMainId = data.SpecialMainId, CustomerId = clientInfo.CustomerId }.ToJson());
                if (mainInfo.IsNotEmpty())
                {
                    // The write happens whenever a record is found, even when redisflag is false,
                    // and uses the DataExpireTime setting instead of StaticDataExpireTime.
                    redisCache.WriteCache(mainInfo, redisKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
                }
                return mainInfo;
            }
            catch (Exception ex)
            {
                // The error is recorded through a throwaway ResEntity, and null is returned, the
                // same as for a missing id.
                new ResEntity().Error(new Exception(ex.Message + $";ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// /获取专区商品分类类型信息
        /// </summary>
        /// <param name="queryJson"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<ResSpecialTypeModel> GetResSpecialTypes(string queryJson, RequestHead<ClientEntity> Client = null)
        {
            var resData = new List<ResSpecialTypeModel>();
            if (Client != null) client = Client;
            try
            {
                ClientEntity clientInfo = TjCommon.GetUser(client);
                var redisKey = $"ToolWcfService_ZJCommonInfo_GetResSpecialTypes_{clientInfo.CustomerEnCode}";
                // Caching is always on for this method; the flag is never changed.
                var redisflag = true;
                if (queryJson.IsNotEmpty() && !queryJson.IsEmpty())
                {
                    JObject queryData = queryJson.ToJObject();
                    if (queryData["SpecialMainId"].IsNotEmpty())
                    {
                        redisKey = redisKey + "_" + queryData["SpecialMainId"].ToString();
                    }
                    if (queryData["ChannelCode"].IsNotEmpty())
                    {
                        redisKey = redisKey + "_" + queryData["ChannelCode"].ToString();
                    }
                    if (queryData["SpecialMainIds"].IsNotEmpty())
                    {
                        // A comma list is rejoined with underscores, so SpecialMainIds a,b adds
                        // _a_b to the key.
                        string[] ids = queryData["SpecialMainIds"].ToString().Split(',');
                        redisKey = redisKey + "_" + string.Join("_", ids);
                    }
                }
                // Interning gives equal key strings one shared lock object, so concurrent requests
                // for the same key in this process wait while the first one loads and fills the
                // cache.
                lock (string.Intern(redisKey))
                {
                    if (redisflag)
                    {
                        var redisGetData = redisCache.GetCache<List<ResSpecialTypeModel>>(redisKey);
                        if (redisGetData != null)
                        {
                            return redisGetData;
                        }
                    }
                    resData = (new StoreSpecialTypeBLL()).GetWcfList(queryJson).ToList();
                    // An empty result is not cached, so queries that match nothing reach the
                    // database every time.
                    if (redisflag && resData.IsNotEmptyList())
                    {
                        redisCache.WriteCache(resData, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.Info(MethodInfo.GetCurrentMethod().Name, $"ErrMsg:{ex.Message}");
            }
            return resData;
        }

        /// <summary>
        /// 获取/专区商品分类管理详情
        /// </summary>
        /// <param name="queryJson"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<SpecialDetailsEntity> GetSpecialDetails(string queryJson, RequestHead<ClientEntity> Client = null)
        {
            var resData = new List<SpecialDetailsEntity>();
            if (Client != null) client = Client;
            try
            {
                TjCommon.GetUser(client);
                // This key has no customer part, so cached details are shared by every caller
                // whose query has the same type and channel fields.
                var redisKey = $"ToolWcfService_ZJCommonInfo_GetSpecialDetails";
                var redisflag = true;
                if (queryJson.IsNotEmpty() && !queryJson.IsEmpty())
                {
                    JObject queryData = queryJson.ToJObject();
                    if (queryData["SpecialTypeId"].IsNotEmpty())
                    {
                        redisKey = redisKey + "_" + queryData["SpecialTypeId"].ToString();
                    }
                    if (queryData["ChannelCode"].IsNotEmpty())
                    {
                        redisKey = redisKey + "_" + queryData["ChannelCode"].ToString();
                    }
                    if (queryData["SpecialTypeIds"].IsNotEmpty())
                    {
                        // SpecialTypeIds a,b becomes _a_b in the key, the same joining rule as
                        // GetResSpecialTypes.
                        string[] ids = queryData["SpecialTypeIds"].ToString().Split(',');
                        redisKey = redisKey + "_" + string.Join("_", ids);
                    }
                }
                // Same per-key locking as GetResSpecialTypes: one loader per key in this process
                // while the entry is missing.
                lock (string.Intern(redisKey))
                {
                    if (redisflag)
                    {
                        var redisGetData = redisCache.GetCache<List<SpecialDetailsEntity>>(redisKey);
                        if (redisGetData != null)
                        {
                            return redisGetData;
                        }
                    }
                    resData = (new StoreSpecialDetailsBLL()).GetWcfList(queryJson).ToList();
                    if (redisflag && resData.IsNotEmptyList())
                    {
                        redisCache.WriteCache(resData, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and an empty or partially filled list is returned, so callers
                // cannot tell a failure from no data.
                Utils.Info(MethodInfo.GetCurrentMethod().Name, $"ErrMsg:{ex.Message}");
            }
            return resData;
        }
        #endregion
    }
}
