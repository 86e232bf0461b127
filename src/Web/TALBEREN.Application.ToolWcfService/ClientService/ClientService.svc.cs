/*
 * Assembles the display model for one enabled special main record, with its ordered special types,
 * its style main and style details, and then applies overrides to it. Control runs through client
 * verification and request checks. It then does a batch detail lookup for the types and resolves
 * styles, and finishes in one of two branches. Category 11 replaces the type list with a single
 * entry keyed by the special main id and applies custom style parameters. Every other category
 * applies channel expansion parameters to the title, share fields, cover and colours. The
 * verification result is written to the client field shared across the partial class, and any
 * exception becomes an error response that carries the serialized request.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStore;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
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
        /// <summary>
        /// Steps run in a fixed order: verification must pass before anything is read, and the
        /// special main must exist before types and styles are built, because later steps read its
        /// StyleMainId and the mapped CategoryId.
        /// </summary>
        public ResEntity<ResSpecialMainFatModel> GetSpecialMainFatModel(ReqSpecialMainModel data)
        {
            ResEntity<ResSpecialMainFatModel> res = new ResEntity<ResSpecialMainFatModel>().Create();
            // The verification result is stored in the shared client field, not a local, and its
            // Data.CustomerId is read later in the non-category-11 branch. Any code other than
            // 0005 ends the call through res.Error before the timer starts.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.错误码_0005_通过)
            {
                res.Error(client);
                return res;
            }
            var timer = CommonHelper.TimerStart();
            try
            {
                // Rejected with code 0001 before any lookup is made.
                if (data.SpecialMainId.IsEmpty())
                {
                    res.Code = EnumCode.错误码_0001_参数错误;
                    res.Msg = "专题ID不能为空！";
                    res.Data = null;
                    return res;
                }
                var specialMain = new StoreSpecialMainBLL().GetEntityByQuery(new { Id = data.SpecialMainId }.ToJson());
                // A missing record and one whose EnabledMark is not 1 get the same 0001 response.
                if (specialMain == null || specialMain.EnabledMark != 1)
                {
                    res.Code = EnumCode.错误码_0001_参数错误;
                    res.Msg = "专题不存在，请重新打开！";
                    res.Data = null;
                    return res;
                }
                TjCommon.GetUser(client);
                var resSpecialMainFatModel = new ResSpecialMainFatModel();
                // The mapped model supplies CategoryId, ActivityType, Title and the other fields
                // that the branches below read or override, so mapping must come first.
                CommonMethod.Mapper(specialMain, ref resSpecialMainFatModel);
                // Types are sorted by SortCode here, and the loop below keeps that order when it
                // adds entries to list.
                var specialTypeList = new StoreSpecialTypeBLL()
                    .GetWcfList(new { QueryType = 1, SpecialMainId = data.SpecialMainId }.ToJson())
                    .OrderBy(t => t.SortCode)
                    .ToList();
                var zJCommonInfo = new ZJCommonInfo(client);
                if (specialTypeList.IsNotEmptyList())
                {
                    // Only types whose DataCategory is not 1 need a detail row. Their ids are
                    // joined with commas so that all details come back from one call instead of
                    // one call per type.
                    var dataIdList = specialTypeList.Where(t => t.DataCategory != 1).Select(t => t.SpecialTypeId);
                    var specialDetails = zJCommonInfo.GetSpecialDetails(new { QueryType = 1, SpecialTypeIdList = string.Join(",", dataIdList) }.ToJson());
                    List<ResSpecialTypeModel> list = new List<ResSpecialTypeModel>();
                    ResSpecialTypeModel resSpecialTypeModel = new ResSpecialTypeModel();
                    // The flag is read from the customer role mark under the Four9ToThree9Mark
                    // channel id and only affects gold-type entries in the loop.
                    var is44To39 = zJCommonInfo.GetCustomerRoleMark(new ReqCustomerRole { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                    foreach (var resSpecialType in specialTypeList)
                    {
                        resSpecialType.SearchKey = TjCommon.ConvertSearchKey(resSpecialType.DataCategory);
                        // Example: a DataCategory 5 type whose detail DataId equals GoldTypeId9999
                        // (compared upper-cased) is dropped when is44To39 is true, and kept with
                        // that DataId when it is false. A type with no matching detail is kept and
                        // its DataId is left unchanged.
                        if (resSpecialType.DataCategory != 1)
                        {
                            var detail = specialDetails
                                    .Where(t => t.SpecialTypeId == resSpecialType.SpecialTypeId)
                                .FirstOrDefault();
                            if (detail.IsNotEmpty())
                            {
                                resSpecialType.DataId = detail.DataId;
                                if (is44To39 && resSpecialType.DataCategory == 5 && resSpecialType.DataId.ToUpper() == EnumGoldType.GoldTypeId9999.ToUpper())
                                {
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // Category 1 types point at themselves, so their DataId is their own
                            // SpecialTypeId.
                            resSpecialType.DataId = resSpecialType.SpecialTypeId;
                        }
                        // Mapper fills the instance passed by ref, so a fresh model is created
                        // after each Add. Reusing one instance would make every list entry the
                        // same object.
                        CommonMethod.Mapper(resSpecialType, ref resSpecialTypeModel);
                        list.Add(resSpecialTypeModel);
                        resSpecialTypeModel = new ResSpecialTypeModel();
                    }
                    if (list.IsNotEmptyList())
                    {
                        // Here the style main is matched with case-sensitive ==, unlike the
                        // case-insensitive match in the category 11 branch.
                        var styleMain = zJCommonInfo.GetResSpecialStyleMains("", client).Where(t => t.StyleMainId == specialMain.StyleMainId).FirstOrDefault();
                        resSpecialMainFatModel.SpecialStyleMainModel = styleMain;
                        // Each condition is added only when its value is present, and a detail
                        // must satisfy all of them. With neither present, All on the empty list
                        // returns true and every style detail is kept. Example: with DataCategory
                        // empty and StyleMainId S1, only details whose StyleMainId is S1 remain.
                        List<Func<ResSpecialStyleDetailsModel, bool>> styleDetailExpression = new List<Func<ResSpecialStyleDetailsModel, bool>>();
                        if (data.DataCategory.IsNotEmpty())
                        {
                            styleDetailExpression.Add(t => t.DataCategory == data.DataCategory);
                        }
                        if (specialMain.StyleMainId.IsNotEmpty())
                        {
                            styleDetailExpression.Add(t => t.StyleMainId == specialMain.StyleMainId);
                        }
                        var styleDetail = zJCommonInfo.GetResSpecialStyleDetails("", client).Where(t => styleDetailExpression.All(f => f(t))).ToList();
                        // When no detail matches, SpecialStyleDetailsModels keeps whatever the
                        // mapping left in it.
                        if (styleDetail.IsNotEmptyList())
                        {
                            resSpecialMainFatModel.SpecialStyleDetailsModels = styleDetail;
                        }
                        resSpecialMainFatModel.SpecialTypeModelList = list.ToList();
                        // The style main takes its SearchKey and DataId from the lowest-SortCode
                        // type that survived the loop. For example, if the SortCode 1 gold entry
                        // was skipped, the SortCode 2 entry supplies them.
                        var firstSpecialType = list.OrderBy(t => t.SortCode).FirstOrDefault();
                        if (resSpecialMainFatModel.SpecialStyleMainModel != null)
                        {
                            resSpecialMainFatModel.SpecialStyleMainModel.SearchKey = firstSpecialType.SearchKey;
                            resSpecialMainFatModel.SpecialStyleMainModel.DataId = firstSpecialType.DataId;
                        }
                    }
                }
                // Category 11 overrides the style results built above. Style main and details are
                // fetched again with case-insensitive id matching, and the type list is replaced
                // by a single entry.
                if (resSpecialMainFatModel.CategoryId == 11)
                {
                    var styleMain = zJCommonInfo.GetResSpecialStyleMains("", client).Where(t => string.Equals(t.StyleMainId, specialMain.StyleMainId, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    resSpecialMainFatModel.SpecialStyleMainModel = styleMain;
                    var allStyleDetail = zJCommonInfo.GetResSpecialStyleDetails("", client);
                    if (data.DataCategory.IsNotEmpty())
                    {
                        allStyleDetail = allStyleDetail.Where(t => t.DataCategory == data.DataCategory);
                    }
                    if (specialMain.StyleMainId.IsNotEmpty())
                    {
                        allStyleDetail = allStyleDetail.Where(t => t.StyleMainId.ToUpper() == specialMain.StyleMainId.ToUpper());
                    }
                    // Custom style rows for this special main are keyed by ParamKey. ActivityColor
                    // and ProductDisplay override a style value only when the key exists;
                    // otherwise the ?? keeps the existing value.
                    var customSpecialStyles = new StoreCustomSpecialStyleBLL().GetList(new { Id = data.SpecialMainId }.ToJson());
                    if (allStyleDetail.IsNotEmptyList())
                    {
                        resSpecialMainFatModel.SpecialStyleDetailsModels = allStyleDetail.ToList();
                        // SpecialStyleDetailsModel is the first filtered detail, and it is the one
                        // that ActivityType 1 rewrites, using the cover picture as its foreground
                        // image.
                        resSpecialMainFatModel.SpecialStyleDetailsModel = allStyleDetail.FirstOrDefault();
                        if (resSpecialMainFatModel.ActivityType == 1)
                        {
                            resSpecialMainFatModel.SpecialStyleDetailsModel.ForegroundImage = resSpecialMainFatModel.CoverPicture;
                            resSpecialMainFatModel.SpecialStyleDetailsModel.BackgroundColor =
                                customSpecialStyles.FirstOrDefault(n => n.ParamKey == "ActivityColor")?.ParamValue
                                ?? resSpecialMainFatModel.SpecialStyleDetailsModel.BackgroundColor;
                        }
                    }
                    if (resSpecialMainFatModel.SpecialStyleMainModel != null)
                    {
                        resSpecialMainFatModel.SpecialStyleMainModel.InternalStyleCode = customSpecialStyles.FirstOrDefault(n => n.ParamKey == "ProductDisplay")?.ParamValue
                            ?? resSpecialMainFatModel.SpecialStyleMainModel.InternalStyleCode;
                        // The style main and the single type entry both use the
                        // CustomerSpecialMainId search key with the special main id as DataId, so
                        // lookups go by the special itself rather than by a type.
                        resSpecialMainFatModel.SpecialStyleMainModel.SearchKey = "CustomerSpecialMainId";
                        resSpecialMainFatModel.SpecialStyleMainModel.DataId = data.SpecialMainId;
                    }
                    resSpecialMainFatModel.SpecialTypeModelList = new List<ResSpecialTypeModel>()
                    {
                        new ResSpecialTypeModel
                        {
                             SpecialMainId = data.SpecialMainId,
                             DataCategory = 1,
                             SearchKey = "CustomerSpecialMainId",
                             DataId = data.SpecialMainId
                        }
                    };
                }
                else
                {
                    // Expansion rows are looked up by the verified customer's id and the special
                    // main id. A null or empty result leaves every mapped value untouched.
                    var specialDetailsExpandEntity = new ActivityInfo(null).GetChannelDetailsExpan(client.Data.CustomerId, resSpecialMainFatModel.SpecialMainId);
                    if (specialDetailsExpandEntity?.Count > 0)
                    {
                        // Each ParamKey that is present overrides one field, and an absent key
                        // keeps the mapped value. ActivityColor and ActivityBanner are applied
                        // both to the style main and to every style detail.
                        resSpecialMainFatModel.Title = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ActivityTitle")?.ParamValue ?? resSpecialMainFatModel.Title;
                        resSpecialMainFatModel.ShareLogo = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ShareLogo")?.ParamValue ?? resSpecialMainFatModel.ShareLogo;
                        resSpecialMainFatModel.ShareTitle = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ShareTitle")?.ParamValue ?? resSpecialMainFatModel.ShareTitle;
                        resSpecialMainFatModel.CoverPicture = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ActivityBanner")?.ParamValue ?? resSpecialMainFatModel.CoverPicture;
                        if (resSpecialMainFatModel.SpecialStyleMainModel != null)
                        {
                            resSpecialMainFatModel.SpecialStyleMainModel.BackgroundColor = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ActivityColor")?.ParamValue ?? resSpecialMainFatModel.SpecialStyleMainModel.BackgroundColor;
                            resSpecialMainFatModel.SpecialStyleMainModel.InternalStyleCode = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ProductDisplay")?.ParamValue ?? resSpecialMainFatModel.SpecialStyleMainModel.InternalStyleCode;
                        }
                        // The ?? on the collection makes the loop run over nothing when no style
                        // details were set.
                        foreach (var styleDetail in resSpecialMainFatModel.SpecialStyleDetailsModels ?? new List<ResSpecialStyleDetailsModel>())
                        {
                            styleDetail.BackgroundColor = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ActivityColor")?.ParamValue ?? styleDetail.BackgroundColor;
                            styleDetail.ForegroundImage = specialDetailsExpandEntity.FirstOrDefault(cd => cd.ParamKey == "ActivityBanner")?.ParamValue ?? styleDetail.ForegroundImage;
                        }
                    }
                }

                res.Data = resSpecialMainFatModel;
                res.Msg = "获取成功！";
                res.Code = EnumCode.错误码_0000_成功;
            }
            catch (Exception ex)
            {
                // The serialized request is appended to the exception message, and the method name
                // is passed as well, so a failed call can be traced back to its input.
                res.Error(new Exception($"{ex.Message};ErrData:{data.ToJson()}"), MethodBase.GetCurrentMethod().Name);
            }
            // Cost time is recorded both on the success path and after a caught exception.
            res.Costtime = CommonHelper.TimerEnd(timer);
            return res;
        }
    }
}
