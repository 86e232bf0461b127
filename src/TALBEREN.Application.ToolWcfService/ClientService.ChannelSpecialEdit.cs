/*
 * Handles three client operations on activity channels: listing a channel's detail rows, creating
 * or editing a special main record and linking it to a channel, and editing one channel detail.
 * Each method first verifies the caller and stores the result in the shared client field. On
 * failure it returns that error at once; otherwise it gets the caller's customer from
 * TjCommon.GetUser. A channel with an empty CustomerId is treated as shared: a new or edited
 * detail goes under a channel owned by the customer, which is built with a new id and category 11
 * when needed. After a write, Redis entries keyed by customer and channel code are removed, and
 * exceptions come back with the request serialized into the message.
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
    public partial class ClientService : IClientService
    {
        #region ToC

        /// <summary>
        /// 获取频道下详情表数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResChannelDetailModel>> GetChannelDetailList(ReqActiveChannelModel data)
        {
            ResEntity<List<ResChannelDetailModel>> res = new ResEntity<List<ResChannelDetailModel>>();
            // Verification writes the shared client field, which later steps read through
            // TjCommon.GetUser and client.Data, so it must run before anything else.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                // Either key is enough, because both are passed to the query below; the request is
                // rejected only when both are empty.
                if (data.ActiveChannelId.IsEmpty() && data.ChannelCode.IsEmpty())
                {
                    res.Code = EnumCode.Failure;
                    res.Msg = "活动频道不能为空！";
                    res.Data = null;
                    return res;
                }
                ClientEntity clientEntity = TjCommon.GetUser(this.client);
                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(this.client);
                // Only when the customer's "IsCustomActive" role mark equals 1 is the query
                // limited to the caller's CustomerId; any other value sends an empty CustomerId.
                bool flag = zJCommonInfo.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1;
                if (flag)
                {
                    data.CustomerId = clientEntity.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }

                
                // The paging settings come from ComparePage, so a missing Pagination on the
                // request still gives a Pagination object for the query.
                Pagination pagination = ConvertObject.ComparePage(data?.Pagination);
                // The filter is sent as JSON with type fixed at 1. Rows are sorted by SortCode
                // ascending, and rows with the same SortCode by CreateDate, newest first.
                var resData = new StoreChannelDetailsBLL().GetWcfList(new { type = 1, data.ActiveChannelId, data.ChannelCode, data.CustomerId, data.ChannelDetailId }.ToJson(),pagination).OrderBy(t => t.SortCode).ThenByDescending(t=>t.CreateDate);
                // No rows is still a success, with an empty list rather than null, so callers need
                // no null check.
                if (!resData.IsNotEmptyList())
                {
                    res.Data = new List<ResChannelDetailModel>();
                    res.Msg = "获取成功！";
                    res.Code = EnumCode.Success;
                    return res;
                }
                foreach (var item in resData)
                {
                    // The check is inclusive at both ends: with StartDate 09:00 and EndDate 18:00,
                    // a call at exactly 18:00 gives IsExpired 0, and one at 18:01 gives 1.
                    if(item.StartDate <= DateTime.Now && DateTime.Now <= item.EndDate)
                    {
                        item.IsExpired = 0;
                    }
                    else
                    {
                        item.IsExpired = 1;
                    }
                    // Extension parameters for the row's DataId, read with the verified customer's
                    // id. "ActivityTitle" and "ActivityBanner" replace Title and CoverPicture only
                    // when present; otherwise the stored values stay.
                    var expans = new ActivityInfo().GetChannelDetailsExpan(client.Data.CustomerId, item.DataId);//根据选择的数据读取内容
                    if(expans.Count>0)
                    {
                        item.Title = expans.FirstOrDefault(cd => cd.ParamKey == "ActivityTitle")?.ParamValue ?? item.Title;
                        item.CoverPicture = expans.FirstOrDefault(cd => cd.ParamKey == "ActivityBanner")?.ParamValue ?? item.CoverPicture;
                    }
                }
                res.Data = resData?.ToList();
                // RecordCount is the number of rows in this returned page, not a total across all
                // pages.
                res.RecordCount = res.Data.Count();
                res.Msg = "请求成功！";
            }
            catch (Exception ex)
            {
                // The exception is rewrapped with the request JSON appended and the method name
                // attached, so the logged error shows the input that caused it.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 编辑首页斜格子区域样式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditSpecialMainModel(ReqEditSpecialMainModel data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                ClientEntity clientEntity = TjCommon.GetUser(client);
                // A non-empty SpecialMainId means an update; otherwise a new record is created and
                // linked to a channel.
                if (data.SpecialMainId.IsNotEmpty())//修改
                {
                    var specialMainEntity = new StoreSpecialMainBLL().GetEntity(data.SpecialMainId);
                    // An update goes ahead only when the record exists and belongs to the caller's
                    // customer; any other record is rejected without being changed.
                    if (specialMainEntity.IsNotEmpty() && specialMainEntity.CustomerId == clientEntity.CustomerId)
                    {
                        data.Mapper(ref specialMainEntity);
                        clientEntity.Modify(ref specialMainEntity);
                        // An empty or missing StyleExtendModels list leaves the stored
                        // StyleExtendJson as it was, so an update cannot clear it.
                        if (data.StyleExtendModels.IsNotEmptyList())
                        {
                            specialMainEntity.StyleExtendJson = data.StyleExtendModels.ToJson();
                        }
                        new CommonNaturalBLL<SpecialMainEntity>().SaveEntity(specialMainEntity, specialMainEntity.SpecialMainId);
                    }
                    else
                    {
                        res.Code = EnumCode.Failure;
                        res.Msg = "活动相关数据异常！";
                        return res;
                    }

                    // The update path clears the cache key ending in "_1"; the create path clears
                    // the key built from the channel's ChannelCode.
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMains_{clientEntity.CustomerId}_{1}");
                }
                else  //新增
                {
                    if (data.ActiveChannelId.IsEmpty())
                    {
                        res.Code = EnumCode.Failure;
                        res.Msg = "活动频道不能为空！";
                        return res;
                    }
                    if (data.Title.IsEmpty())
                    {
                        res.Code = EnumCode.Failure;
                        res.Msg = "标题不能为空！";
                        return res;
                    }
                    if (data.CoverPicture.IsEmpty())
                    {
                        res.Code = EnumCode.Failure;
                        res.Msg = "请上传广告图！";
                        return res;
                    }
                    // Both conditions must pass: the list has to be non-empty, and at least one
                    // entry must have a BackgroundImage.
                    if (!data.StyleExtendModels.IsNotEmptyList() ||
                        !data.StyleExtendModels.Where(t => t.BackgroundImage.IsNotEmpty()).Select(t => t.BackgroundImage).IsNotEmptyList())
                    {
                        res.Code = EnumCode.Failure;
                        res.Msg = "请上传广告背景图！";
                        return res;
                    }
                    SpecialMainEntity specialMainEntity = new SpecialMainEntity();
                    data.Mapper(ref specialMainEntity);
                    clientEntity.Create(ref specialMainEntity, true);
                    // With no CategoryId in the request, the new record gets category 11, the same
                    // category used for channels and details below.
                    if (data.CategoryId.IsEmpty())
                    {
                        specialMainEntity.CategoryId = 11;
                    }
                    // The GUID is assigned here because the channel detail built below stores it
                    // as DataId.
                    specialMainEntity.SpecialMainId = Guid.NewGuid().ToString();
                    if (data.StyleExtendModels.IsNotEmptyList())
                    {
                        specialMainEntity.StyleExtendJson = data.StyleExtendModels.ToJson();
                    }
                    specialMainEntity.CustomerId = clientEntity.CustomerId;
                    specialMainEntity.ActivityType = 1;
                    specialMainEntity.StyleMainId = "EFD93E66-2BA5-441E-A16A-4EF960CFA867";//默认：白鹭
                    // The empty key passed with a fresh entity is how the create path calls
                    // SaveEntity; the update path passes the existing SpecialMainId.
                    new CommonNaturalBLL<SpecialMainEntity>().SaveEntity(specialMainEntity,"");

                    //新增的数据保存至活动频道详情
                    StoreActiveChannelsBLL storeActiveChannelsBLL = new StoreActiveChannelsBLL();
                    var actieveChannel = storeActiveChannelsBLL.GetEntity(data.ActiveChannelId);
                    if (actieveChannel.IsEmpty())
                    {
                        res.Code = EnumCode.Failure;
                        res.Msg = "活动频道数据异常！";
                        return res;
                    }
                    // The detail links the new record to the channel with DataCategory 1 and
                    // ActiveCategoryId 11. It is enabled, not deleted and has SortCode 0, which
                    // puts it first under the list method's ascending SortCode order.
                    ChannelDetailsEntity channelDetailsEntity = new ChannelDetailsEntity()
                    {
                        ChannelDetailId = Guid.NewGuid().ToString(),
                        ActiveChannelId = actieveChannel.ActiveChannelId,
                        DataCategory = 1,
                        DataId = specialMainEntity.SpecialMainId,
                        ActiveCategoryId=11,
                        CreateDate = DateTime.Now,
                        CreateUserId = clientEntity.CustomerId,
                        CreateUserName = clientEntity.CustomerEnCode,
                        SortCode = 0,
                        EnabledMark = 1,
                        DeleteMark = 0
                    };
                    //在没有找到活动频道或找到的不是总部下来的，需要新增当前商家旗下的新频道
                    if (actieveChannel.CustomerId.IsEmpty())
                    {
                        // The caller may already own a channel with the same ChannelCode in
                        // category 11. If one is found, the detail is attached to it instead of
                        // creating a second copy.
                        var entity = storeActiveChannelsBLL.GetEntitiesByQuery(new { actieveChannel.ChannelCode , clientEntity.CustomerId ,categoryId=11}.ToJson()).FirstOrDefault();//查询此商家是否已有活动信息
                        if (entity.IsNotEmpty() && entity.CustomerId.IsNotEmpty())
                        {
                            channelDetailsEntity.ActiveChannelId = entity.ActiveChannelId;
                            storeActiveChannelsBLL.SaveModel("", null, channelDetailsEntity);

                        }
                        else//不存在则新增活动频道
                        {
                            // The loaded shared channel object is reused as a template: a new id,
                            // category 11 and the caller's CustomerId turn it into the customer's
                            // own channel. The channel and the detail are then passed to SaveModel
                            // together.
                            actieveChannel.ActiveChannelId= Guid.NewGuid().ToString();
                            actieveChannel.CategoryId = 11;
                            actieveChannel.CustomerId = clientEntity.CustomerId;
                            actieveChannel.CreateDate = DateTime.Now;
                            actieveChannel.CreateUserId = clientEntity.CustomerId;
                            actieveChannel.CreateUserName = clientEntity.CustomerEnCode;
                            channelDetailsEntity.ActiveChannelId = actieveChannel.ActiveChannelId;
                            storeActiveChannelsBLL.SaveModel("", actieveChannel, channelDetailsEntity);
                        }
                    }
                    else
                    {
                        // When the channel already has a CustomerId, the detail is attached to it
                        // as loaded.
                        storeActiveChannelsBLL.SaveModel("", null, channelDetailsEntity);
                    }

                    // This uses the ChannelCode of the channel looked up from the request. A copy
                    // made above keeps that code, so the key stays the same either way.
                    redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMains_{clientEntity.CustomerId}_{actieveChannel.ChannelCode}");
                }

                res.Code = EnumCode.Success;
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        
        /// <summary>
        /// 编辑频道详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity EditChannelDetailModel(ReqChannelDetail data)
        {
            ResEntity res = new ResEntity().Create();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }
            try
            {
                var clientEntity = TjCommon.GetUser(client);
                // Either id passes this check, but the lookup below uses only ChannelDetailId.
                if (data.ChannelDetailId.IsEmpty() && data.ActiveChannelId.IsEmpty())
                {
                    res.Code = EnumCode.Failure;
                    res.Msg = "频道活动异常，请重新打开设置！";
                    return res;
                }
                StoreChannelDetailsBLL storeChannelDetailsBLL = new StoreChannelDetailsBLL();
                var detailsEntity = storeChannelDetailsBLL.GetEntity(data.ChannelDetailId);
                if (detailsEntity.IsEmpty())
                {
                    res.Code = EnumCode.Failure;
                    res.Msg = "频道活动数据异常！";
                    return res;
                }
                if (detailsEntity.ActiveChannelId.IsEmpty())
                {
                    res.Code = EnumCode.Failure;
                    res.Msg = "频道ID不能为空！";
                    return res;
                }
                StoreActiveChannelsBLL storeActiveChannelsBLL = new StoreActiveChannelsBLL();
                var activeChannelsEntity = storeActiveChannelsBLL.GetEntity(detailsEntity.ActiveChannelId);
                // The channel must exist, and it must be either shared (empty CustomerId) or owned
                // by the caller.
                if (activeChannelsEntity.IsEmpty() || (activeChannelsEntity.CustomerId.IsNotEmpty() && activeChannelsEntity.CustomerId != clientEntity.CustomerId))
                {
                    res.Code = EnumCode.Failure;
                    res.Msg = "活动频道数据异常！";
                    return res;
                }

                // The request is mapped onto the loaded detail before the branch, so both branches
                // save the edited values.
                data.Mapper(ref detailsEntity);
                
                //查看当前频道是否是总部下来的
                if (!activeChannelsEntity.CustomerId.IsNotEmpty())
                {
                    //是总部下来则直接保存在该家商家旗下的活动数据
                    //先新建频道活动
                    activeChannelsEntity.ActiveChannelId = Guid.NewGuid().ToString();
                    activeChannelsEntity.CustomerId = clientEntity.CustomerId;
                    activeChannelsEntity.CategoryId = 11;
                    activeChannelsEntity.CreateUserId = clientEntity.CustomerId;
                    activeChannelsEntity.CreateUserName = clientEntity.CustomerEnCode;

                    //新建活动频道的详情信息
                    var activeChannelChilds = storeChannelDetailsBLL.GetEntitiesByQuery(new { ActiveChannelId = detailsEntity.ActiveChannelId, DataCategory = 1 }.ToJson()).Where(t => t.ChannelDetailId != data.ChannelDetailId);
                    // The edited detail moves to the new channel under a new id. The shared
                    // channel's original detail row is not deleted here.
                    detailsEntity.ActiveChannelId = activeChannelsEntity.ActiveChannelId;
                    detailsEntity.ChannelDetailId = Guid.NewGuid().ToString();
                    List<ChannelDetailsEntity> channelDetailsEntities = new List<ChannelDetailsEntity>();
                    var addDetail = new ChannelDetailsEntity();
                    foreach (var item in activeChannelChilds)
                    {
                        // Each sibling is copied field by field, then given the new channel id, a
                        // new id, category 11 and the caller as creator.
                        item.Mapper(ref addDetail);
                        addDetail.ActiveChannelId = activeChannelsEntity.ActiveChannelId;
                        addDetail.ChannelDetailId = Guid.NewGuid().ToString();
                        addDetail.ActiveCategoryId = 11;
                        addDetail.CreateUserId = clientEntity.CustomerId;
                        addDetail.CreateUserName = clientEntity.CustomerEnCode;
                        channelDetailsEntities.Add(addDetail);
                        // A fresh instance for each sibling; reusing one object would make every
                        // list entry the same reference with the last sibling's values.
                        addDetail = new ChannelDetailsEntity();
                    }
                    // The new channel, the edited detail and the copied siblings are passed to one
                    // SaveModel call, so the customer's channel receives a full set of details.
                    storeActiveChannelsBLL.SaveModel("", activeChannelsEntity, detailsEntity, channelDetailsEntities);
                }
                else
                {
                    //保存活动
                    storeActiveChannelsBLL.SaveModel(detailsEntity.ChannelDetailId, null, detailsEntity);
                }
                // The GetSpecialMains and GetSpecialStaticMains entries are keyed by CustomerId,
                // while the GetSpecialStaticMainFatModel entries are keyed by CustomerEnCode.
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialMains_{clientEntity.CustomerId}_{activeChannelsEntity.ChannelCode}");
                redisCache.RemoveCache($"ToolWcfService_ZJCommonInfo_GetSpecialStaticMains_{clientEntity.CustomerId}_{activeChannelsEntity.ChannelCode}");
                // The FatModel cache has a variant ending in "True" and one ending in "False";
                // both are removed so neither keeps serving the old data.
                redisCache.RemoveCache($"ToolWcfService_ClientService_GetSpecialStaticMainFatModel_{clientEntity.CustomerEnCode}_{activeChannelsEntity.ChannelCode}___True");
                redisCache.RemoveCache($"ToolWcfService_ClientService_GetSpecialStaticMainFatModel_{clientEntity.CustomerEnCode}_{activeChannelsEntity.ChannelCode}___False");
                res.Code = EnumCode.Success;
                res.Msg = "操作成功！";
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
        #endregion
    }
}
