/*
 * Builds the list of special topics (专题) for a verified client. It loads the specials for the
 * channel and customer, the special types with their data settings, and the style mains and style
 * details those specials reference. Each special inside its date window is mapped into a
 * ResSpecialMainFatModel, and its CategoryId picks the branch. Category 1 gets its type list, a
 * default search key and app-level overrides. Category 11 gets column or coupon styles. The rest
 * are kept only when the channel is 5 or 6 and the category is 1. Kept specials get a navigation
 * functional module, and category-11 results also get the coupon style main and one
 * self-referencing type entry, before the list is sorted and returned.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ClientService :  IClientService
    {
        /// <summary>
        /// 获取专题列表(数据分类不为空以数据分类为准，否则展示不分数据分类都配置了的专题)
        /// </summary>
        public ResEntity<List<ResSpecialMainFatModel>> GetSpecialMainFatModelList(ReqSpecialMainModel data)
        {
            // The timer starts before verification, but only the paths that reach the end of the
            // method write Costtime; the early returns leave it unset.
            var costtime = CommonHelper.TimerStart();
            ResEntity<List<ResSpecialMainFatModel>> baseEntity = new ResEntity<List<ResSpecialMainFatModel>>().Create();
            //验证请求
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                baseEntity.Error(client);
                return baseEntity;
            }
            try
            {
                //查询所有的样式专题
                var listStyle = new List<ResSpecialMainFatModel>();
                // The defaults are written into the request object itself, so later filters and
                // the request JSON in the error message see DataCategory 1 and ChannelCode "2"
                // when these were empty.
                if (data.DataCategory.IsEmpty())
                {
                    data.DataCategory = 1;
                }

                //验证渠道号不为空
                if (data.ChannelCode.IsEmpty()){data.ChannelCode = "2"; }

                var _user = TjCommon.GetUser(client);

                #region 自定义专题
                ZJCommonInfo zJCommonInfo = new ZJCommonInfo(client);
                //查询特殊商户CRM客户编码

                if (zJCommonInfo.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1)
                {
                    // When the "IsCustomActive" role mark reads 1, the specials query is narrowed
                    // to the logged-in user's CustomerId; otherwise an empty CustomerId is sent.
                    data.CustomerId = _user.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }
                #endregion

                var pagination = ConvertObject.ComparePage(data.Pagination);
                // The query fixes CategoryId at 1 and passes the request's CategoryId as
                // ActivityType, together with the channel, customer and normalised pagination.
                var listSpecialMainAll = zJCommonInfo.GetSpecialMains(new { CategoryId = 1, ActivityType = data.CategoryId, ChannelCode = data.ChannelCode, CustomerId = data.CustomerId}.ToJson(), pagination, client);
                // An empty result is reported as success with null Data and a "no data" message,
                // not as an error.
                if (!listSpecialMainAll.IsNotEmptyList())
                {
                    baseEntity.Code = EnumCode.Success;
                    baseEntity.Msg = "查无数据！";
                    baseEntity.Data = null;
                    return baseEntity;
                }
                //查询分类
                var listResSpecialTypes = zJCommonInfo.GetResSpecialTypes(new { CategoryId = 1, ChannelCode = data.ChannelCode }.ToJson(), null);
                var specialDetails = new List<SpecialDetailsEntity>();
                // Details are only loaded when types exist; otherwise specialDetails stays empty
                // and the per-type lookup below returns null.
                if (listResSpecialTypes.IsNotEmptyList())
                {
                    //查询分类对应的设置
                    specialDetails = zJCommonInfo.GetSpecialDetails(new { CategoryId = 1, ChannelCode = data.ChannelCode }.ToJson());
                }

                // The ids are comma-joined, e.g. "A1,B2", and the filters below use
                // string.Contains on this text, which is a substring test rather than an exact
                // match on each id.
                var StyleMainIds = string.Join(",", listSpecialMainAll.Where(t => t.StyleMainId != "").Select(t => t.StyleMainId).ToList());

                IEnumerable<ResSpecialStyleMainModel> listStyleMain = new List<ResSpecialStyleMainModel>();
                IEnumerable<ResSpecialStyleDetailsModel> listStyleDetail = new List<ResSpecialStyleDetailsModel>();//查询专题样式列表
                if (StyleMainIds.IsNotEmptyList())
                {
                    // Style mains are loaded once for all specials, so two specials with the same
                    // StyleMainId receive the same object and edits made for one are seen by the
                    // other.
                    listStyleMain = zJCommonInfo.GetResSpecialStyleMains("", client).Where(t => StyleMainIds.Contains(t.StyleMainId)).ToList();

                    //查询专题样式
                    List<Func<ResSpecialStyleDetailsModel, bool>> styleDetailExpression = new List<Func<ResSpecialStyleDetailsModel, bool>>();
                    // The predicates are combined with All when the details are filtered; an empty
                    // predicate list makes All true and lets every detail through.
                    if (data.DataCategory.IsNotEmpty())
                    {
                        styleDetailExpression.Add(t => t.DataCategory == data.DataCategory);
                    }
                    if (StyleMainIds.IsNotEmptyList())
                    {
                        styleDetailExpression.Add(t => StyleMainIds.Contains(t.StyleMainId));
                    }
                    listStyleDetail = zJCommonInfo.GetResSpecialStyleDetails("", client).Where(t=>styleDetailExpression.All(f=>f(t))).ToList();

                }
                ZJDataInfoV2 zdataV2 = new ZJDataInfoV2(client);

                ResSpecialMainFatModel fatModel = new ResSpecialMainFatModel();

                //是否收盘价转3.9
                var goldSettingModel = new ReqCustomerRole()
                {
                    ChannelId = "Four9ToThree9Mark"
                };
                // This flag is read once and used in the type loop to drop gold-type entries set
                // to the 9999 id.
                bool Four9ToThree9Mark = zJCommonInfo.GetCustomerRoleMark(goldSettingModel).Data.ToBool();

                //循环专题找出符合条件的专题
                foreach (var item in listSpecialMainAll)
                {
                    //专题时间类控制 
                    if (item.StartDate > DateTime.Now || DateTime.Now > item.EndDate)
                    {
                        //时间段外的活动不能用
                        continue;
                    }

                    // fatModel is one reusable instance filled from item; a fresh instance is made
                    // after each add, because listStyle holds the reference and refilling it would
                    // overwrite the stored entry.
                    CommonMethod.Mapper(item, ref fatModel);
                    //从查询之后的列表之中进行筛选 单位--专题分类 筛选等级< 5  ,11-专栏
                    var resSpecialTypes = listResSpecialTypes.Where(t => 1 == item.CategoryId || 2 == item.CategoryId || 11 == item.CategoryId).OrderBy(t => t.SortCode).ToHashSet();

                    ResSpecialTypeModel specialTypeModel = new ResSpecialTypeModel();

                    var listResSpecialType = new List<ResSpecialTypeModel>();
               
                    //循环整理查出来的结果
                    foreach (var resSpecialType in resSpecialTypes)
                    {

                        // The type objects come from the list loaded once before the loop, so the
                        // SearchKey and DataId written here stay on them for the following
                        // specials too.
                        resSpecialType.SearchKey = TALBEREN.Application.ToolWcfService.Common.TjCommon.ConvertSearchKey(resSpecialType.DataCategory);

                        // A type with DataCategory 1 points at itself (DataId = SpecialTypeId);
                        // any other type takes its DataId from the matching configured detail and
                        // keeps its current DataId when there is none.
                        if (resSpecialType.DataCategory != 1)
                        {
                            //判断当前数据是否有设置具体数据
                            var curSpecialDetail = specialDetails.FirstOrDefault(t => t.SpecialTypeId == resSpecialType.SpecialTypeId);
                            if (curSpecialDetail.IsNotEmpty())
                            {
                                resSpecialType.DataId = curSpecialDetail.DataId;
                                // Upper-casing both sides makes the comparison case-insensitive;
                                // with the flag on, a DataCategory 5 type set to the 9999 gold id
                                // is skipped and never reaches listResSpecialType.
                                if (Four9ToThree9Mark && resSpecialType.DataCategory == 5 && resSpecialType.DataId.ToUpper() == EnumGoldType.GoldTypeId9999.ToUpper())
                                {
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            resSpecialType.DataId = resSpecialType.SpecialTypeId;
                        }
                        // Each kept type is copied into its own ResSpecialTypeModel, so the list
                        // entries are objects separate from the shared source types.
                        CommonMethod.Mapper(resSpecialType, ref specialTypeModel);
                        listResSpecialType.Add(specialTypeModel);
                        specialTypeModel = new ResSpecialTypeModel();
                    }

                    //取样式
                    fatModel.SpecialStyleMainModel = listStyleMain.FirstOrDefault(t => t.StyleMainId == item.StyleMainId);
                    //还原后设置
                    var xuni = 1;
                    //自定义专栏
                    IEnumerable <CustomSpecialStyleEntity> customSpecialStyles = new StoreCustomSpecialStyleBLL().GetList(new {SpecialMainId= item.SpecialMainId}.ToJson());
                    // xuni starts at 1 and becomes 11 only in the category-11 branch; it picks the
                    // functional code and decides whether the specialMainId query is appended
                    // below. A category-1 special with no types falls through to the last branch.
                    if (item.CategoryId == 1 && listResSpecialType.IsNotEmptyList())
                    {
                        //专栏可以配置多个栏目，还原
                        fatModel.SpecialTypeModelList = listResSpecialType.ToList();
                        // The list is non-empty here, so xu is the type with the lowest SortCode
                        // and supplies the style main's default SearchKey and DataId.
                        var xu = listResSpecialType.OrderBy(t => t.SortCode).FirstOrDefault();

                        if (fatModel.SpecialStyleMainModel != null)
                        {
                            //填充默认值
                            fatModel.SpecialStyleMainModel.SearchKey = xu.SearchKey;
                            fatModel.SpecialStyleMainModel.DataId = xu.DataId;
                        }

                        fatModel.SpecialStyleDetailsModel = listStyleDetail.FirstOrDefault(t => t.StyleMainId == item.StyleMainId);
                        //判断是否有app自定义设置
                        var channelDetailsExpandEntities = new ActivityInfo().GetChannelDetailsExpan(client.Data.CustomerId, fatModel.SpecialMainId);

                        if (channelDetailsExpandEntities?.Count > 0)
                        {
                            fatModel.Title = channelDetailsExpandEntities.FirstOrDefault(cd => cd.ParamKey == "ActivityTitle")?.ParamValue ?? fatModel.Title;
                            fatModel.ShareLogo = channelDetailsExpandEntities.FirstOrDefault(cd => cd.ParamKey == "ShareLogo")?.ParamValue ?? fatModel.ShareLogo;
                            fatModel.ShareTitle = channelDetailsExpandEntities.FirstOrDefault(cd => cd.ParamKey == "ShareTitle")?.ParamValue ?? fatModel.ShareTitle;
                            if (fatModel.SpecialStyleMainModel != null)
                            {
                                fatModel.SpecialStyleMainModel.BackgroundColor = channelDetailsExpandEntities.FirstOrDefault(cd => cd.ParamKey == "ActivityColor")?.ParamValue ?? fatModel.SpecialStyleMainModel.BackgroundColor;
                                fatModel.SpecialStyleMainModel.ForegroundColor = channelDetailsExpandEntities.FirstOrDefault(cd => cd.ParamKey == "ActivityColor")?.ParamValue ?? fatModel.SpecialStyleMainModel.ForegroundColor;
                            }
                            fatModel.CoverPicture = channelDetailsExpandEntities.FirstOrDefault(cd => cd.ParamKey == "ActivityBanner")?.ParamValue ?? fatModel.CoverPicture;

                        }
                    }
                    else if (item.CategoryId == 11)
                    {
                        xuni = 11;
                        // For ActivityType 4, one style detail is built with DataCategory 11 from
                        // item.CategoryId and the "ActivityBackGroundImg" image; without custom
                        // styles, SpecialStyleDetailsModels is not set.
                        if (item.ActivityType == 4)
                        {
                            if (customSpecialStyles.IsNotEmptyList())
                            {
                                //专栏的样式
                                ResSpecialStyleDetailsModel fallbackStyleDetailsModels = new ResSpecialStyleDetailsModel();
                                List<ResSpecialStyleDetailsModel> styleDetailsModels = new List<ResSpecialStyleDetailsModel>();
                                fallbackStyleDetailsModels = new ResSpecialStyleDetailsModel()
                                {
                                    DataCategory = item.CategoryId,
                                    BackgroundImage = customSpecialStyles.FirstOrDefault(n => n.ParamKey == "ActivityBackGroundImg")?.ParamValue,
                                };
                                styleDetailsModels.Add(fallbackStyleDetailsModels);
                                fatModel.SpecialStyleDetailsModels = styleDetailsModels;
                            }
                        }
                        else
                        {
                            fatModel.CategoryId = 11;
                            //获取自定义样式  StyleExtend
                            List<StyleExtendModel> styleExtendModels = item.StyleExtendJson.ToList<StyleExtendModel>();
                            // Each StyleExtendJson entry becomes a style detail, and DataCategory
                            // 0 is read as 11, e.g. {DataCategory:0, BackgroundImage:"x"} gives a
                            // detail with DataCategory 11.
                            if (styleExtendModels.IsNotEmptyList())
                            {
                                ResSpecialStyleDetailsModel fallbackStyleDetailsModels = new ResSpecialStyleDetailsModel();
                                List<ResSpecialStyleDetailsModel> styleDetailsModels = new List<ResSpecialStyleDetailsModel>();
                                foreach (var styleExtendModel in styleExtendModels)
                                {
                                    fallbackStyleDetailsModels = new ResSpecialStyleDetailsModel()
                                    {
                                        DataCategory = styleExtendModel.DataCategory == 0 ? 11 : styleExtendModel.DataCategory,
                                        BackgroundImage = styleExtendModel.BackgroundImage,
                                        BackgroundColor = styleExtendModel.BackgroundColor
                                    };
                                    styleDetailsModels.Add(fallbackStyleDetailsModels);
                                }
                                fatModel.SpecialStyleDetailsModels = styleDetailsModels;
                            }
                        }
                    }
                    else
                    {
                        // Appending "," and searching "5,6," lets channel codes "5" and "6"
                        // through, e.g. "5" gives "5," which is found, while "2" gives "2," which
                        // is not.
                        if (!"5,6,".Contains(data.ChannelCode + ","))
                        {
                            continue;
                        }
                        // Here only category-1 specials without types are kept, with no functional
                        // module or coupon settings; all others in this branch are dropped.
                        if (item.CategoryId == 1)
                        {
                            listStyle.Add(fatModel);
                            fatModel = new ResSpecialMainFatModel();
                        }
                        continue;
                    }

                    try
                    {
                        // The chain takes the first module group holding a module with this code
                        // and then that module; any missing step makes functionalModule null.
                        string functionalCode = TjCommon.GetFunctionalCodeByCategoryId(xuni,item.ActivityType);
                        //填充导航参数
                        var functionalModule = zJCommonInfo.GetFunctionalModuleDataV3(new ReqEntryModel()
                        {
                            ChannelKey = "WisdomScreen"
                        })?.Data
                            ?.ModuleModelDatas
                            ?.Where(t=>t.FunctionalModules.Where(a=>a.FunctionalCode== functionalCode).Count() > 0)
                            ?.FirstOrDefault()
                            ?.FunctionalModules
                            ?.FirstOrDefault(t=>t.FunctionalCode== functionalCode);

                        // If the lookup gave null, this += throws and the catch stores an empty
                        // module. Example: FunctionalValue "/pages/special" with id "9" becomes
                        // "/pages/special?specialMainId=9".
                        if (xuni == 1 || (item.CategoryId == 11 && item.ActivityType == 1))
                        {
                            functionalModule.FunctionalValue += "?specialMainId=" + item.SpecialMainId;
                        }

                        //自定义卡券专栏
                        if (xuni== 11 && 4 == item.ActivityType && fatModel.SpecialStyleDetailsModels.IsNotEmptyList())
                        {
                            var detailsModelCategory = fatModel.SpecialStyleDetailsModels.FirstOrDefault(t => t.DataCategory == 11);
                            functionalModule.FunctionalValue = $@"<img src=""{detailsModelCategory?.BackgroundImage}"" style=""display:block;width:100%;margin:0 auto;"">";
                        }
                        StoreFunctionalModule storeFunctionalModule = new StoreFunctionalModule();
                        CommonMethod.Mapper(functionalModule, ref storeFunctionalModule);
                        fatModel.FunctionalModule = storeFunctionalModule;
                    }
                    catch (Exception)
                    {
                        // A failed lookup or mapping keeps the special in the list with an empty
                        // module instead of failing the whole request.
                        fatModel.FunctionalModule = new StoreFunctionalModule();
                    }

                    // This reads fatModel.CategoryId, which the category-11 branch sets and which
                    // may also come from the mapping of item.
                    if (fatModel.CategoryId == 11)
                    {
                        //卡券专栏
                        var customSpecialMain = zJCommonInfo.GetResSpecialStyleMains("", client).Where(t => t.MainStyleCode == DTQCouponMainStyle.DTQCouponMainStyle1.ToString().Split('_')[0] && t.DetailsStyleCode == DTQCouponMainStyle.DTQCouponMainStyle1.ToString().Split('_').Last()).FirstOrDefault();
                        // The coupon style main is found by splitting the DTQCouponMainStyle1 text
                        // at '_' and matching the first piece to MainStyleCode and the last to
                        // DetailsStyleCode. It replaces the style main chosen by StyleMainId, and
                        // the full style main list is fetched again for each such special.
                        fatModel.SpecialStyleMainModel = customSpecialMain;
                        if (fatModel.SpecialStyleMainModel != null)
                        {
                            fatModel.SpecialStyleMainModel.InternalStyleCode = customSpecialStyles.FirstOrDefault(n => n.ParamKey == "ProductDisplay")?.ParamValue ?? fatModel.SpecialStyleMainModel.InternalStyleCode;
                            fatModel.SpecialStyleMainModel.BackgroundColor = customSpecialStyles.FirstOrDefault(cd => cd.ParamKey == "ActivityColor")?.ParamValue ?? fatModel.SpecialStyleMainModel.BackgroundColor;//颜色
                            // Channel "4" clears the background color after the "ActivityColor"
                            // override, so that setting has no effect there.
                            if (data.ChannelCode == "4")
                            {
                                fatModel.SpecialStyleMainModel.BackgroundColor = string.Empty;
                            }
                            fatModel.SpecialStyleMainModel.SearchKey = "CustomerSpecialMainId";
                            fatModel.SpecialStyleMainModel.DataId = item.SpecialMainId;
                        }
                        // The type list is replaced by one entry that points at the special itself
                        // through "CustomerSpecialMainId", discarding the types gathered in the
                        // loop.
                        fatModel.SpecialTypeModelList = new List<ResSpecialTypeModel>()
                        {
                            new ResSpecialTypeModel()
                            {
                                SpecialMainId = item.SpecialMainId,
                                DataCategory = 1,
                                SearchKey = "CustomerSpecialMainId",
                                DataId = item.SpecialMainId
                            }
                        };
                    }

                    listStyle.Add(fatModel);
                    fatModel = new ResSpecialMainFatModel();
                }
                // Results sort by ascending SortCode, newest CreateDate first within equal codes;
                // RecordCount counts the specials kept from this page, not a total across pages.
                baseEntity.Data = listStyle.OrderBy(t => t.SortCode).ThenByDescending(t => t.CreateDate).ToList();
                baseEntity.RecordCount = listStyle.Count();
            }
            catch (Exception ex)
            {
                // The error message carries the request JSON, with the defaults already applied,
                // and the method name.
                baseEntity.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            baseEntity.Costtime = CommonHelper.TimerEnd(costtime);
            return baseEntity;
        }

    }
}
