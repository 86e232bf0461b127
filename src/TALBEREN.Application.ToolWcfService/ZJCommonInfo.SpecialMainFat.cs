/*
 * Builds the list of enabled special mains for the caller's channel and category, and fills each
 * one with its special types, style settings and a functional module. The special mains are
 * fetched first. Their types, the type details, the style mains and the style details are then
 * loaded in bulk and matched to each main in memory. A type is kept only when a product search
 * built from it returns records. A main is kept if it is a Home main with types or carries
 * extend-style JSON; other mains fall back to a channel 5/6 rule. Any exception is reported
 * through the response entity together with the serialized request.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStore;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Operat;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Learun.Util.Common;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// Returns a success code with null Data when no special mains match; otherwise Data holds
        /// the built models sorted by SortCode. The optional Client replaces the shared client
        /// field, which the later calls read.
        /// </summary>
        public ResEntity<List<ResSpecialMainFatModel>> GetSpecialMainFatModelList(ReqSpecialMainModel data, RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResSpecialMainFatModel>> resEntity = new ResEntity<List<ResSpecialMainFatModel>>().Create();
            // The instance field is read by TjCommon.GetUser, GetSpecialMains and the ZJDataInfoV2
            // constructor below, so it must be assigned before them. With no Client, the value the
            // field already holds is used.
            if (Client != null) client = Client;// 令牌 
            try
            {
                List<ResSpecialMainFatModel> resSpecialMainFatModels = new List<ResSpecialMainFatModel>();
                // Missing inputs fall back to DataCategory 1 and channel "2". These defaults are
                // written into the request object itself, so they also appear in the error JSON on
                // failure.
                if (data.DataCategory.IsEmpty())
                {
                    data.DataCategory = 1;
                }
                if (data.ChannelCode.IsEmpty())
                {
                    data.ChannelCode = "2";
                }

                var _user = TjCommon.GetUser(client);

                // The IsCustomActive setting limits the query to the user's CustomerId only when
                // its Data converts to 1; otherwise CustomerId is cleared to an empty string.
                var customerRoleMark = GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1 ? true : false;
                if (customerRoleMark)
                {
                    data.CustomerId = _user.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }
                // This pagination applies to the special mains only, not to the types or the
                // products queried later.
                Learun.Util.Pagination pagination = ConvertObject.ComparePage(data.Pagination);
                var list = GetSpecialMains(new { EnabledMark = 1, data.CategoryId, data.ChannelCode, data.CustomerId }.ToJson(), pagination, client);

                // An empty result is not an error: the response keeps the success code, a no-data
                // message and null Data.
                if (!list.IsNotEmptyList())
                {
                    resEntity.Code = EnumCode.Succeed;
                    resEntity.Msg = "查无数据！";
                    resEntity.Data = null;
                    return resEntity;
                }
                // All enabled types for every returned main come back in one call with the ids
                // comma-joined. All enabled details for those types come back in a second call, so
                // the loop below only filters in memory. When no types come back, specialDetails
                // stays an empty list.
                List<string> specialMainIds = list.Select(t => t.SpecialMainId).ToList();
                IEnumerable<ResSpecialTypeModel> resSpecialTypes = new StoreSpecialTypeBLL().GetWcfList(new { EnabledMark = 1, SpecialMainIds = string.Join(",", specialMainIds) }.ToJson());
                List<SpecialDetailsEntity> specialDetails = new List<SpecialDetailsEntity>();
                if (resSpecialTypes.IsNotEmptyList())
                {
                    specialDetails = GetSpecialDetails(new { EnabledMark = 1, SpecialTypeIds = string.Join(",", resSpecialTypes.Select(t => t.SpecialTypeId).ToList()) }.ToJson(), null);
                }

                // Non-empty StyleMainIds are joined with commas, e.g. ids A1 and B2 give "A1,B2".
                // The style main and style detail lists are then filtered with string.Contains
                // against this joined text.
                string StyleMainIds = string.Join(",", list.Where(t => t.StyleMainId != "").Select(t => t.StyleMainId).ToList());
                IEnumerable<ResSpecialStyleMainModel> resSpecialStyleMains = new List<ResSpecialStyleMainModel>();
                IEnumerable<ResSpecialStyleDetailsModel> resSpecialStyleDetails = new List<ResSpecialStyleDetailsModel>();
                if (StyleMainIds.IsNotEmptyList())
                {
                    resSpecialStyleMains = GetResSpecialStyleMains("").Where(t => StyleMainIds.Contains(t.StyleMainId)).ToList();

                    // A detail is kept only if every predicate in this list holds (All over the
                    // list). DataCategory is always set here because of the default above, so
                    // details are narrowed to the requested category and to the collected style
                    // mains.
                    List<Func<ResSpecialStyleDetailsModel, bool>> styleDetailExpression = new List<Func<ResSpecialStyleDetailsModel, bool>>();
                    if (data.DataCategory.IsNotEmpty())
                    {
                        styleDetailExpression.Add(t => t.DataCategory == data.DataCategory);
                    }
                    if (StyleMainIds.IsNotEmptyList())
                    {
                        styleDetailExpression.Add(t => StyleMainIds.Contains(t.StyleMainId));
                    }
                    resSpecialStyleDetails = GetResSpecialStyleDetails("").Where(t => styleDetailExpression.All(f => f(t))).ToList();
                }

                // One product-data client built from the same token serves every ProductList call
                // in the loop.
                ZJDataInfoV2 dataInfo = new ZJDataInfoV2(client);

                var resSpecialMainFatModel = new ResSpecialMainFatModel();

                // When this setting is true, Classify types whose DataId equals GoldTypeId9999
                // (compared in upper case) are dropped from every main.
                var Four9ToThree9Mark = GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool();
                var parallelMark = false; // 是否开启多线程

                // One resSpecialMainFatModel instance is filled by Mapper for each main and is
                // replaced with a fresh instance right after each add. This keeps an added model
                // from being overwritten by the next iteration.
                foreach (var item in list) // main数据
                {
                    item.Mapper(ref resSpecialMainFatModel);
                    // Takes this main's types in SortCode order from the bulk-loaded list rather
                    // than running a query per main.
                    var typeEntities = resSpecialTypes.Where(t => t.SpecialMainId == item.SpecialMainId).OrderBy(t => t.SortCode).ToList();
                    List<ResSpecialTypeModel> resSpecialTypes1 = new List<ResSpecialTypeModel>();
                    ResSpecialTypeModel resSpecialTypeModel = new ResSpecialTypeModel();

                    // 并发（可控）
                    if (parallelMark)
                    {
                        // 原来 foreach 里的本项业务逻辑
                        Func<ResSpecialTypeModel, List<ResSpecialTypeModel>> action = resSpecialType =>
                        {
                            resSpecialTypeModel = new ResSpecialTypeModel();
                            try // 添加异常处理，防止因为一笔接口请求错误导致大范围请求结果为空问题
                            {
                                resSpecialType.SearchKey = TjCommon.ConvertSearchKey(resSpecialType.DataCategory);
                                if (resSpecialType.DataCategory != (int)EnumDataCategory.Platform)
                                {
                                    var data1 = specialDetails.Where(t => t.SpecialTypeId == resSpecialType.SpecialTypeId).FirstOrDefault();
                                    if (data1.IsNotEmpty())
                                    {
                                        resSpecialType.DataId = data1.DataId;
                                        if (Four9ToThree9Mark && resSpecialType.DataCategory == (int)EnumDataCategory.Classify && resSpecialType.DataId.ToUpper() == EnumGoldType.GoldTypeId9999.ToUpper()) return resSpecialTypes1;
                                    }
                                }
                                else
                                {
                                    resSpecialType.DataId = resSpecialType.SpecialTypeId;
                                }

                                var searchKeys = new Dictionary<string, string>
                                {
                                    { resSpecialType.SearchKey, resSpecialType.DataId }
                                };
                                ProductSearch productSearch = new ProductSearch()
                                {
                                    Platform = 1,
                                    CustomerId = _user.CustomerId,
                                };
                                productSearch.MapperDic(searchKeys);// 转换对应的搜索字段
                                ToolEntity.Common.Pagination pagination1 = new ToolEntity.Common.Pagination()
                                {
                                    Page = 1,
                                    Rows = 20,
                                    Sidx = "SortCode",
                                    Sord = "desc",
                                };
                                ReqProductList req = new ReqProductList()
                                {
                                    ProductSearch = productSearch,
                                    Pagination = pagination1,
                                };
                                var _resList = dataInfo.ProductList(req);
                                if (_resList.RecordCount <= 0 || _resList.Code != EnumCode.Succeed) return resSpecialTypes1;
                                //有查询到数据
                                resSpecialType.Mapper(ref resSpecialTypeModel);
                                resSpecialTypes1.Add(resSpecialTypeModel);
                            }
                            catch (Exception) { }
                            return resSpecialTypes1;
                        };

                        var tasks = new List<Task>();
                        Parallel.For(0, typeEntities.Count, (i) =>
                        {
                            var resSpecialType = typeEntities[i];// 获取数据
                            tasks.Add(Task.Run(new Action(() => action(resSpecialType))));
                        });
                        var batchSize = 10;
                        for (int k = 0; k < tasks.Count; k += batchSize)
                        {
                            // 分段并发（加快速度）
                            Task.WaitAll(tasks.Skip(k).Take(batchSize).ToArray().Where(t => t != null).ToArray());
                        }
                    }

                    if (!parallelMark)
                    {
                        foreach (var resSpecialType in typeEntities)
                        {
                            // A non-Platform type takes its DataId from the first detail with the
                            // same SpecialTypeId; if there is none, DataId keeps the value the
                            // type already had. A Platform type uses its own SpecialTypeId as
                            // DataId.
                            resSpecialType.SearchKey = TjCommon.ConvertSearchKey(resSpecialType.DataCategory);
                            if (resSpecialType.DataCategory != (int)EnumDataCategory.Platform)
                            {
                                var data1 = specialDetails.Where(t => t.SpecialTypeId == resSpecialType.SpecialTypeId).FirstOrDefault();
                                if (data1.IsNotEmpty())
                                {
                                    resSpecialType.DataId = data1.DataId;
                                    if (Four9ToThree9Mark && resSpecialType.DataCategory == (int)EnumDataCategory.Classify && resSpecialType.DataId.ToUpper() == EnumGoldType.GoldTypeId9999.ToUpper()) continue;
                                }
                            }
                            else
                            {
                                resSpecialType.DataId = resSpecialType.SpecialTypeId;
                            }

                            // The single-entry dictionary maps the search key derived from
                            // DataCategory to DataId. MapperDic turns it into the matching
                            // ProductSearch field, limited to platform 1 and the user's customer.
                            var searchKeys = new Dictionary<string, string>
                        {
                            { resSpecialType.SearchKey, resSpecialType.DataId }
                        };
                            ProductSearch productSearch = new ProductSearch()
                            {
                                Platform = 1,
                                CustomerId = _user.CustomerId,
                            };
                            productSearch.MapperDic(searchKeys);// 转换对应的搜索字段
                            // Only the first page of 20 products is requested. The result serves
                            // as an existence check, since only RecordCount and Code are read.
                            ToolEntity.Common.Pagination pagination1 = new ToolEntity.Common.Pagination()
                            {
                                Page = 1,
                                Rows = 20,
                                Sidx = "SortCode",
                                Sord = "desc",
                            };
                            ReqProductList req = new ReqProductList()
                            {
                                ProductSearch = productSearch,
                                Pagination = pagination1,
                            };
                            var _resList = dataInfo.ProductList(req);
                            // A type is skipped when the search fails or finds no products, so a
                            // main can end up with an empty type list.
                            if (_resList.RecordCount <= 0 || _resList.Code != EnumCode.Succeed) continue;
                            //有查询到数据
                            resSpecialType.Mapper(ref resSpecialTypeModel);
                            resSpecialTypes1.Add(resSpecialTypeModel);
                            // A new instance is needed because the added model is a reference:
                            // mapping the next type into the same object would change the entry
                            // already in the list.
                            resSpecialTypeModel = new ResSpecialTypeModel();
                        }
                    }

                    // Takes the first style main with the same StyleMainId, or null when none was
                    // loaded.
                    resSpecialMainFatModel.SpecialStyleMainModel = resSpecialStyleMains.Where(t => t.StyleMainId == item.StyleMainId).FirstOrDefault();
                    int? customType = (int)EnumCustomStyle.Normal;
                    // 首页
                    if (item.CategoryId == (int)EnumCategoryType.Home && resSpecialTypes1.IsNotEmptyList())
                    {
                        // Home mains with at least one surviving type get the type list. Their
                        // style main is pointed at the SearchKey and DataId of the type with the
                        // lowest SortCode. That style main comes from the shared bulk list, so the
                        // values are written onto the shared instance.
                        resSpecialMainFatModel.SpecialTypeModelList = resSpecialTypes1.ToList();
                        var firstData = resSpecialTypes1.OrderBy(t => t.SortCode).FirstOrDefault();
                        if (resSpecialMainFatModel.SpecialStyleMainModel != null)
                        {
                            resSpecialMainFatModel.SpecialStyleMainModel.SearchKey = firstData.SearchKey;
                            resSpecialMainFatModel.SpecialStyleMainModel.DataId = firstData.DataId;
                        }
                        resSpecialMainFatModel.SpecialStyleDetailsModel = resSpecialStyleDetails.Where(t => t.StyleMainId == item.StyleMainId).FirstOrDefault();
                    }
                    else if (item.StyleExtendJson.IsNotEmpty())
                    {
                        // Mains carrying StyleExtendJson switch to ExtendStyle, and CategoryId is
                        // overwritten with the ExtendStyle value. Each parsed entry becomes a
                        // style detail whose DataCategory 0 is replaced by ExtendStyle, e.g. an
                        // entry with DataCategory 0 and an image gives a detail with DataCategory
                        // ExtendStyle and that image.
                        customType = (int)EnumCustomStyle.ExtendStyle;
                        resSpecialMainFatModel.CategoryId = (int)EnumCustomStyle.ExtendStyle;
                        var lists = item.StyleExtendJson.ToList<StyleExtendModel>();
                        if (lists.IsNotEmptyList())
                        {
                            ResSpecialStyleDetailsModel resSpecial = new ResSpecialStyleDetailsModel();
                            List<ResSpecialStyleDetailsModel> specialStyleDetailsModels = new List<ResSpecialStyleDetailsModel>();
                            foreach (var specialStyle in lists)
                            {
                                resSpecial = new ResSpecialStyleDetailsModel()
                                {
                                    DataCategory = specialStyle.DataCategory == 0 ? (int)EnumCustomStyle.ExtendStyle : specialStyle.DataCategory,
                                    BackgroundImage = specialStyle.BackgroundImage,
                                    BackgroundColor = specialStyle.BackgroundColor
                                };
                                specialStyleDetailsModels.Add(resSpecial);
                            }
                            resSpecialMainFatModel.SpecialStyleDetailsModels = specialStyleDetailsModels;
                        }
                    }
                    else
                    {
                        // Any other main is kept only for channels 5 and 6, checked by appending a
                        // comma: "5" gives "5,", which "5,6," contains, while "2" gives "2,",
                        // which it does not. Even then only Home mains, which reach here with no
                        // surviving types, are added, and they get no functional module.
                        if (!"5,6,".Contains(data.ChannelCode + ","))
                            continue;
                        if (item.CategoryId == (int)EnumCategoryType.Home)
                        {
                            resSpecialMainFatModels.Add(resSpecialMainFatModel);
                            resSpecialMainFatModel = new ResSpecialMainFatModel();
                        }
                        continue;
                    }

                    // 功能模块数据
                    try
                    {
                        // Looks up the module for the custom type under the WisdomScreen channel:
                        // the first group holding a module with that code, then that module. If
                        // nothing matches, the chain yields null and the member access below
                        // throws, which the catch turns into an empty module.
                        var functionalCode = TjCommon.GetFunctionalCodeByCategoryId(customType);
                        var functionalModeleds = GetFunctionalModuleDataV3(new ReqEntryModel()
                        {
                            ChannelKey = "WisdomScreen"
                        })?.Data?.ModuleModelDatas?.Where(t => t.FunctionalModules.Where(a => a.FunctionalCode == functionalCode).Count() > 0).FirstOrDefault()
                        ?.FunctionalModules?.FirstOrDefault(t => t.FunctionalCode == functionalCode);
                        if (customType == (int)EnumCustomStyle.Normal)
                        {
                            // A Normal main links to itself by appending its SpecialMainId as a
                            // query parameter to the module's value.
                            functionalModeleds.FunctionalValue += "?specialMainId=" + item.SpecialMainId;
                        }

                        if (customType == (int)EnumCustomStyle.ExtendStyle && resSpecialMainFatModel.SpecialStyleDetailsModels.IsNotEmptyList())
                        {
                            // 自定义海报
                            var details = resSpecialMainFatModel.SpecialStyleDetailsModels.FirstOrDefault(t => t.DataCategory == ((int)EnumCustomStyle.ExtendStyle));
                            // An extend-style main replaces the value with an img tag showing the
                            // background image of the first detail whose DataCategory is
                            // ExtendStyle. If no detail has that category, details is null and the
                            // catch applies.
                            functionalModeleds.FunctionalValue = $"<img src=\"{details.BackgroundImage}\" style=\"display:block;width:100%;margin:0 auto;\">";
                        }
                        StoreFunctionalModule storeFunctional = new StoreFunctionalModule();
                        functionalModeleds.Mapper(ref storeFunctional);
                        resSpecialMainFatModel.FunctionalModule = storeFunctional;
                    }
                    catch (Exception)
                    {
                        // A failure here only empties this main's module; the main is still added
                        // to the result.
                        resSpecialMainFatModel.FunctionalModule = new StoreFunctionalModule();
                    }
                    resSpecialMainFatModels.Add(resSpecialMainFatModel);
                    resSpecialMainFatModel = new ResSpecialMainFatModel();
                }
                // RecordCount is the number of models built, which can be lower than the number of
                // mains returned because mains can be skipped above.
                resEntity.Data = resSpecialMainFatModels.OrderBy(t => t.SortCode).ToList();
                resEntity.RecordCount = resSpecialMainFatModels.Count();
            }
            catch (Exception ex1)
            {
                // The error message carries the request serialized as JSON, and the method name is
                // passed alongside it.
                resEntity.Error(new Exception(ex1.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return resEntity;
        }
    }
}
