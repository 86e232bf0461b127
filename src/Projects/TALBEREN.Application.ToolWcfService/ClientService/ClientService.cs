/*
 * Service methods that let a verified customer change their app skin, switch role-detail
 * permissions and read channel permission lists. Every method first runs VerificationHelp and
 * stores the result in the shared client field, which later steps read for the customer id and
 * code. On failure, a method returns the verification error at once. The work is handed to the BLL
 * classes, and changes are written back through CommonNaturalBLL. After each write, the method
 * removes the matching Redis keys so that later cached reads rebuild from the database.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    #region 客户公共部分service

    public partial class ClientService : IClientService
    {
        /// <summary>
        /// Makes the system skin of the requested skin's category the customer's active skin. It
        /// reads the requested skin's id from data?.SearchString and returns the system skin as the
        /// result.
        /// </summary>
        public ResEntity<ResCommonAPPSkin> SetDefaultAPPSkin(AccountSearch data)
        {
            ResEntity<ResCommonAPPSkin> re = new ResEntity<ResCommonAPPSkin>().Create();
            // This overwrites the shared client field, and every later customer id and
            // CustomerEnCode lookup in this method reads from it.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                re.Error(client);
                return re;
            }

            try
            {
                ResCommonAPPSkin resCommonAPPSkin = new ResCommonAPPSkin();
                CommonAPPSkinBLL commonAPPSkinBLL = new CommonAPPSkinBLL();
                CommonAPPSkinLinkBLL commonAPPSkinLinkBLL = new CommonAPPSkinLinkBLL();

                //设置皮肤默认皮肤0正常1默认皮肤
                CommonAPPSkinEntity commonAPPSkinEntity = commonAPPSkinBLL.GetEntity(data?.SearchString);
                if (commonAPPSkinEntity == null)
                {
                    re.Code = EnumCode.Error;
                    re.Msg = "皮肤数据不存在";
                    re.Data = null;
                    return re;
                }
                //判断是否系统皮肤
                var appSkin = commonAPPSkinBLL.GetEntityByField(t => t.CategoryId == commonAPPSkinEntity.CategoryId && t.SystemMark == 1).FirstOrDefault();
                // If the requested skin is the system skin itself, its mapped data is returned and
                // no link rows are touched.
                if (commonAPPSkinEntity.SystemMark == 1 && appSkin != null)
                {
                    CommonMethod.Mapper(appSkin, ref resCommonAPPSkin);
                    re.Code = EnumCode.Success;
                    re.Msg = "";
                    re.Data = resCommonAPPSkin;
                    return re;
                }
                //判断是否有记录，没有则添加
                if (appSkin == null)
                {
                    re.Code = EnumCode.Error;
                    re.Msg = "系统皮肤数据不存在";
                    re.Data = null;
                    return re;
                }
                // Finds the customer's existing link row for the requested skin, as opposed to the
                // system skin. Its enabled state carries over to the system skin's link, and
                // afterwards it is retired.
                var CommonAPPSkinLinkEntity = commonAPPSkinLinkBLL.GetEntityByField(t => t.StoreCustomerId == client.Data.CustomerId && t.APPSkinId == commonAPPSkinEntity.APPSkinId).FirstOrDefault();
                CommonAPPSkinLinkEntity commonAPPSkinLink = new CommonAPPSkinLinkEntity()
                {
                    StoreCustomerId = client.Data.CustomerId,
                    APPSkinId = appSkin.APPSkinId
                };
                // Example: the customer has an enabled link to skin X in category C. The link to
                // C's system skin S then gets EnabledMark 1. If there is no link to X, or it is
                // disabled, the value is 0.
                var styleInt = CommonAPPSkinLinkEntity != null && CommonAPPSkinLinkEntity.EnabledMark == 1 ? 1 : 0;

                var entity = commonAPPSkinLinkBLL.GetEntityByField(t => t.StoreCustomerId == commonAPPSkinLink.StoreCustomerId && t.APPSkinId == commonAPPSkinLink.APPSkinId).FirstOrDefault();
                // An existing link to the system skin is reused and undeleted, so at most one row
                // per customer and system skin comes from this path.
                if (entity != null)
                {
                    entity.EnabledMark = styleInt;
                    entity.DeleteMark = 0;
                    CommonMethod.Modify(client.Data, ref entity);
                    new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(entity, entity.APPSkinLinkId);
                }
                else
                {
                    // The last argument passes whether the new link starts enabled. The primary
                    // key is assigned after Create, just before the insert.
                    CommonMethod.Create(client.Data, ref commonAPPSkinLink, styleInt == 1);
                    commonAPPSkinLink.APPSkinLinkId = Guid.NewGuid().ToString();
                    new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(commonAPPSkinLink);
                }

                //更新
                if (CommonAPPSkinLinkEntity != null)
                {
                    CommonAPPSkinLinkEntity.EnabledMark = 0;
                    CommonAPPSkinLinkEntity.DeleteMark = 1;
                    CommonMethod.Modify(client.Data, ref CommonAPPSkinLinkEntity);
                    new CommonNaturalBLL<CommonAPPSkinLinkEntity>().SaveEntity(CommonAPPSkinLinkEntity, CommonAPPSkinLinkEntity.APPSkinLinkId);
                }

                 CommonMethod.Mapper(appSkin, ref resCommonAPPSkin);
                re.Data = resCommonAPPSkin;

                // Clears the customer's cached skin, keyed by CustomerEnCode, so the next read
                // returns the new link.
                redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetResCustomerAPPSkin_" + client.Data.CustomerEnCode);

            }
            catch (Exception ex)
            {
                // The request is serialized into the error so that a failure can be traced to its
                // input.
                re.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return re;

        }

        /// <summary>
        /// 平台-配置-权限控制-修改角色详情状态
        /// </summary>
        /// <param name="data">角色详情信息</param>
        /// <returns></returns>
        public ResEntity UpdateCustomerRole(ReqCustomerRole data)
        {
            // The request is logged before verification, so rejected calls are recorded too.
            var result = new ResEntity().Create();
            Utils.WriteLog("INFO", "UpdateCustomerRole", data.ToJson());
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                result.Error(client);
                return result;
            }
            try
            {
                var user = TjCommon.GetUser(client);
                // A given detail id means an update of an existing row. Without one, a new detail
                // row is inserted for the customer and role.
                if (data.CustomerRoleDetailId.IsNotEmpty())
                {
                    var entity = new CustomerRoleDetailBLL().GetEntity(data.CustomerRoleDetailId);
                    // An update only goes ahead when the row exists and belongs to the calling
                    // customer. Otherwise an error is returned before any cache is cleared.
                    if (entity.IsNotEmpty() && entity.StoreCustomerId == user.CustomerId)
                    {
                        CommonMethod.Modify(user, ref entity);
                        // A null StatusMark in the request keeps the stored status.
                        entity.StatusMark = data?.StatusMark ?? entity.StatusMark;
                        new CommonNaturalBLL<CustomerRoleDetailEntity>().SaveEntity(entity, entity.CustomerRoleDetailId);
                    }
                    else
                    {
                        result.Code = EnumCode.Error;
                        result.Msg = "权限修改请求异常，数据不存在！";
                        return result;
                    }
                    // Replaces the request's role id with the stored one. The role lookup and the
                    // special-role checks below then act on the role this row really belongs to.
                    data.CustomerRoleId = entity.CustomerRoleId;
                }
                else
                {
                    var entity = new CustomerRoleDetailEntity()
                    {
                        CustomerRoleId = data.CustomerRoleId,
                        StoreCustomerId = user.CustomerId,
                        StatusMark = data?.StatusMark ?? 0
                    };
                    CommonMethod.Create(user, ref entity);
                    entity.CustomerRoleDetailId = Guid.NewGuid().ToString();
                    new CommonNaturalBLL<CustomerRoleDetailEntity>().SaveEntity(entity);
                }

                // The role-mark cache key combines the role's channel id with the customer id, so
                // the role must be loaded to build it.
                var roleEntity = new CustomerRoleBLL().GetEntity(data.CustomerRoleId);
                if (roleEntity.IsNotEmpty())
                {
                    redisCache.RemoveCache("ToolWcfService_ClientService_GetCustomerRoleMark_" + roleEntity.ChannelId + "_" + user.CustomerId);
                }

                // Matches either by channel name or by a fixed role id. The id is compared in
                // upper case, so a lower-case id in the request also matches.
                if (data.ChannelId == "IsCustomActive" || data.CustomerRoleId.ToUpper() == "38570937-142E-4ED2-9DAC-B022C75D5388")
                {
                    //启动定制频道
                    redisCache.RemoveCache("ToolWcfService_ClientService_GetCustomerRoleMark_" + "IsCustomActive_" + user.CustomerId);
                    // Channel activation only runs when a new detail row was inserted. A status
                    // change on an existing row only clears the cache.
                    if (data.CustomerRoleDetailId.IsEmpty())
                    {
                        new ZJCommonInfo(client).TransActiveChannel(null);
                    }
                }
                if (data.ChannelId == "Four9ToThree9Mark" || data.CustomerRoleId.ToUpper() == "6DFE2D86-C1AE-45AE-BADA-EBEF2C0FE985")
                {
                    //加价接口缓存
                    redisCache.RemoveCache("ToolWcfService_ClientService_GetCustomerRoleMark_" + "Four9ToThree9Mark_" + user.CustomerId);
                    // When the status is anything other than 1, including null, which ToInt turns
                    // into a non-1 value, all cached price and category data for the customer is
                    // cleared. The keys use either CustomerId or CustomerEnCode, as each cache
                    // stores them.
                    if (data.StatusMark.ToInt() != 1)
                    {
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_AddPriceModel_" + user.CustomerEnCode);
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetShopSearchSetting_:" + user.CustomerId);
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPrices_:" + user.CustomerId);
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetClientAddPriceBatches_:" + user.CustomerId);
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetPriceAddRelationList_" + user.CustomerId);
                        redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetGoldPriceList_" + user.CustomerId + "_3");
                        redisCache.RemoveCache("ToolWcfService_ZJCommonInfo_GetRetailGoldPriceModel_" + user.CustomerEnCode + "_" + 1);
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_2_2_42");
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfo_GetIndexGeneralCategoryModel_" + user.CustomerEnCode + "_1_2_43");
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModelV2_:" + user.CustomerEnCode + "_2_2_42");
                        redisCache.RemoveCache("ToolWcfService_ZJDataInfoV2_GetIndexGeneralCategoryModelV2_:" + user.CustomerEnCode + "_1_2_43");
                    }
                }


                result.Code = EnumCode.Success;
                result.Msg = "状态修改成功";
                return result;
            }
            catch (Exception ex)
            {
                result.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// 菜单频道列表-key-value  
        /// </summary>
        /// <param name="data">频道参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResCustomerRole>> GetCustomerChannelRoleList(ReqCustomerRole data)
        {
            // Returns the customer's role list, filtered by channel category.
            ResListEntity<List<ResCustomerRole>> re = new ResListEntity<List<ResCustomerRole>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != Learun.Util.EnumCode.Success)
            {
                re.Error(client);
                return re;
            }

            try
            {
                // ChannelCategory is required. A missing value returns an error before the user is
                // resolved.
                if (data.ChannelCategory.IsEmpty())
                {
                    re.Code = EnumCode.Error;
                    re.Msg = "频道类别错误，请重试";
                    return re;
                }
                if (data.ChannelCategory == 1)
                {
                    // Category 1 replaces any channel ids sent by the caller with the two
                    // message-push channels.
                    data.ChannelIds = new List<string>() { "MarketMsgPushMark", "SysMsgPushMark" };
                }
                var user = TjCommon.GetUser(client);
                // The filter is sent to the BLL as JSON. ChannelIds becomes one comma-joined
                // string, and an empty string stands for no list.
                var listData = new CustomerRoleBLL().GetResCustomerRoles(new
                {
                    StoreCustomerId = user.CustomerId,
                    CustomerRoleId = data?.CustomerRoleId,
                    CategoryId = data?.CategoryId,
                    ChannelId = data?.ChannelId,
                    ChannelIds = data.ChannelIds.IsNotEmptyList() ? string.Join(",", data?.ChannelIds) : "",
                    SystemMark = data?.SystemMark
                }.ToJson()).ToList();
                re.Data = listData;
                // RecordCount is the length of the full returned list, not a page size.
                re.RecordCount = listData.Count;
                return re;
            }
            catch (Exception ex)
            {
                re.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return re;
        }

        /// <summary>
        /// 菜单频道列表-key-value  
        /// </summary>
        /// <param name="data">频道参数</param>
        /// <returns></returns>
        public ResListEntity<List<ResCustomerRole>> GetResCustomerRoleList(ReqCustomerRole data)
        {
            // Returns the same role list as GetCustomerChannelRoleList, but with no category rule.
            // Payment entries are removed when the customer has no WeChat pay setup.
            ResListEntity<List<ResCustomerRole>> re = new ResListEntity<List<ResCustomerRole>>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != Learun.Util.EnumCode.Success)
            {
                re.Error(client);
                return re;
            }

            try
            {
                var user = TjCommon.GetUser(client);
                var listData = new CustomerRoleBLL().GetResCustomerRoles(new
                {
                    StoreCustomerId = user.CustomerId,
                    CustomerRoleId = data?.CustomerRoleId,
                    CategoryId = data?.CategoryId,
                    ChannelId = data?.ChannelId,
                    ChannelIds = data.ChannelIds.IsNotEmptyList() ? string.Join(",", data?.ChannelIds) : "",
                    SystemMark = data?.SystemMark
                }.ToJson()).ToList();
                // The customer's stored WeChat pay records decide whether the WxPayMark channel is
                // shown.
                var wxpayList = new StoreWxPayinfoBLL().GetList(new { StoreCustomerId = user.CustomerId }.ToJson());
                if (!wxpayList.IsNotEmptyList())
                {
                    // With no pay records, every WxPayMark entry is removed, and RecordCount below
                    // counts what is left.
                    listData.RemoveAll(t => t.ChannelId == "WxPayMark");
                }
                re.Data = listData;
                re.RecordCount = listData.Count;
                return re;
            }
            catch (Exception ex)
            {
                re.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return re;
        }

        /// <summary>
        /// 菜单频道列表-String  
        /// </summary>
        /// <param name="data">频道参数</param>
        /// <returns></returns>
        public ResValueEntity<int> GetCustomerRoleMark(ReqCustomerRole data)
        {
            // The timer starts before verification. When verification fails, Costtime is not set
            // on the returned error.
            System.Diagnostics.Stopwatch stopwatch = CommonHelper.TimerStart();
            ResValueEntity<int> re = new ResValueEntity<int>().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                re.Error(client);
                return re;
            }
            // The lookup, and any caching it does, happens in ZJCommonInfo, which is built from
            // the verified client. Its result replaces the response created above.
            re = new ZJCommonInfo(client).GetCustomerRoleMark(data, null);
            re.Costtime = CommonHelper.TimerEnd(stopwatch);
            return re;
        }
    }
    #endregion
}
