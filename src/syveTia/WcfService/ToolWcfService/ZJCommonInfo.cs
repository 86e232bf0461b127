/*
 * Builds the response for one special-topic page: it checks the requested id, loads the main
 * record, and then fills the result one of two ways. If the topic has child type entries, each
 * entry is kept only if a product query on it succeeds, and a style layout is then attached. If it
 * has none, style details are built from the record's extension JSON. Every path returns a
 * ResEntity, and exceptions are turned into an error result instead of being thrown.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.Base.SystemModule;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 资金接口
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 获取集合专题
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResSpecialMainFatModel> GetSpecialMainFatModel(ReqSpecialMainModel data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResEntity<ResSpecialMainFatModel>().Create();
            if (Client != null)
            {
                // A caller-supplied head replaces the instance-level client. Every later call here
                // reads that field, including user lookup, app id, product query and style
                // lookups, so it must be set before them.
                client = Client;
            }
            try
            {
                // A failure result carries a null Data and a message, never a partial model.
                if (data.SpecialMainId.IsEmpty())
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "专题ID不能为空！";
                    res.Data = null;
                    return res;
                }
                StoreSpecialMainBLL specialMainBLL = new StoreSpecialMainBLL();
                var specialMainEntity = specialMainBLL.GetEntityByQuery(new
                {
                    SpecialMainId = data.SpecialMainId
                }.ToJson());
                // A disabled record (EnabledMark other than 1) is answered exactly like a missing
                // one.
                if (specialMainEntity == null || specialMainEntity.EnabledMark != 1)
                {
                    res.Code = EnumCode.Fail;
                    res.Msg = "专题不存在，请重新打开！";
                    res.Data = null;
                    return res;
                }
                ClientEntity cusInfo = TjCommon.GetUser(client);
                // When this value equals 1, type entries are kept even without products and also
                // receive a SearchParam.
                var currAppId = Common.StoreCommon.GetCurrAppId(client);
                //专题信息
                ResSpecialMainFatModel dataModel = new ResSpecialMainFatModel();
                CommonMethod.Mapper(ref dataModel, specialMainEntity);
                //集合专题类型
                StoreSpecialTypeBLL specialTypeBLL = new StoreSpecialTypeBLL();
                // Only entries with status 1 under this main id are loaded, in ascending SortCode
                // order. The output list inherits that order.
                List<ResSpecialTypeModel> specialTypeModels = specialTypeBLL.GetWcfList(new
                {
                    status = 1,
                    parentId = data.SpecialMainId
                }.ToJson(), null).OrderBy(t => t.SortCode).ToList();
                if (specialTypeModels.IsNotEmptyList())
                {
                    //非集合
                    IEnumerable<string> specialTypeIds = specialTypeModels.Where(t => t.DataCategory != 1).Select(t => t.SpecialTypeId);
                    List<SpecialDetailsEntity> specialDetailsEntities = new List<SpecialDetailsEntity>();
                    if (specialTypeIds.IsNotEmptyList())
                    {
                        specialDetailsEntities = GetSpecialDetails(new
                        {
                            status = 1,
                            specialTypeId = string.Join(",", specialTypeIds)
                        }.ToJson());
                    }
                    List<ResSpecialTypeModel> list = new List<ResSpecialTypeModel>();
                    ResSpecialTypeModel resSpecial = new ResSpecialTypeModel();
                    foreach (var resSpecialType in specialTypeModels)
                    {
                        resSpecialType.SearchKey = TjCommon.ConvertSearchKey(resSpecialType.DataCategory);
                        if (resSpecialType.DataCategory != 1)
                        {
                            // Only the first detail row per entry is used. If an entry has none,
                            // DataId keeps whatever GetWcfList returned.
                            var specialDetails = specialDetailsEntities.Where(t => t.SpecialTypeId == resSpecialType.SpecialTypeId).FirstOrDefault();
                            if (specialDetails.IsNotEmpty())
                            {
                                resSpecialType.DataId = specialDetails.DataId;
                            }
                        }
                        else
                        {
                            // Category 1 entries use their own type id as the search value.
                            resSpecialType.DataId = resSpecialType.SpecialTypeId;
                        }
                        // This single pair, search key to id, is what MapperDic applies to
                        // searchInfo on top of Platform 1 and the customer id.
                        Dictionary<string, string> keyValue = new Dictionary<string, string>()
                        {
                            { resSpecialType.SearchKey,resSpecialType.DataId }
                        };
                        ProductSearch searchInfo = new ProductSearch()
                        {
                            Platform = 1,
                            CustomerId = cusInfo.CustomerId
                        };
                        CommonMethod.MapperDic(ref searchInfo, keyValue);
                        // The query fetches page 1 with 20 rows, sorted by SortCode descending.
                        // Its result is only used to test for products and to read MainStoneMark.
                        TALBEREN.Application.ToolEntity.Common.Pagination pagination = new TALBEREN.Application.ToolEntity.Common.Pagination()
                        {
                            Page = 1,
                            Rows = 20,
                            Sidx = "SortCode",
                            Sord = "desc"
                        };
                        ReqProductList reqProductList = new ReqProductList()
                        {
                            ProductSearch = searchInfo,
                            Pagination = pagination
                        };
                        // A separate product query runs for each type entry, so ten entries cost
                        // ten calls.
                        var productes = new ZJDataInfoV2(client).ProductList(reqProductList, client);
                        // Example: with currAppId 2, an entry whose query succeeds with
                        // RecordCount 0 is dropped. With currAppId 1, the same entry is kept.
                        if ((productes.RecordCount > 0 && productes.Code == EnumCode.Success) || currAppId == 1)
                        {
                            // resSpecial is copied into here and then replaced by a fresh instance
                            // after each Add. Without that, every list element would be the same
                            // object, holding the last entry's values.
                            CommonMethod.Mapper(resSpecialType, ref resSpecial);
                            //允许自动获取商品数据
                            if (currAppId == 1)
                            {
                                if (resSpecialType.DataCategory != 1)
                                {
                                    resSpecial.SearchParam = searchInfo.ToJsonIgnoreNull();
                                }
                                else
                                {

                                    // This lookup has no status filter, unlike the batched one
                                    // above. All DataIds of the entry's details go into
                                    // StoreSpecialsIds.
                                    var specialDetail = GetSpecialDetails(new
                                    {
                                        specialTypeId = resSpecialType.SpecialTypeId
                                    }.ToJson()).ToList();
                                    if (specialDetail.IsNotEmptyList())
                                    {
                                        resSpecial.SearchParam = new
                                        {
                                            StoreSpecialsIds = specialDetail?.Select(t => t.DataId).ToList()
                                        }.ToJson();
                                    }
                                }
                            }
                            // The mark is the first distinct MainStoneMark among the returned page
                            // of products, converted with ToInt.
                            resSpecial.MainStoneMark = productes.Data.Select(t => t.MainStoneMark).Distinct().FirstOrDefault().ToInt();
                            list.Add(resSpecial);
                            resSpecial = new ResSpecialTypeModel();
                        }
                    }
                    if (list.IsNotEmptyList())
                    {
                        dataModel.SpecialTypeModelList = list.ToList();
                        // Requests whose AppId is "21" get the type list but no style layout.
                        if (client.AppId != "21")
                        {
                            var specialStyle = GetResSpecialStyleMains("", client).Where(t => t.StyleMainId == specialMainEntity.StyleMainId).FirstOrDefault();
                            if (specialStyle != null)
                            {
                                // Details must match both the main record's StyleMainId and the
                                // DataCategory sent in the request.
                                var specialStyleList = GetResSpecialStyleDetails("", client).Where(t => t.DataCategory == data.DataCategory && t.StyleMainId == specialMainEntity.StyleMainId).ToList();
                                dataModel.SpecialStyleMainModel = specialStyle;
                                if (specialStyleList.IsNotEmptyList())
                                {
                                    dataModel.SpecialStyleDetailsModels = specialStyleList;
                                }
                                // The list is already in SortCode order, so this picks the lowest.
                                // For example, entries with SortCode 3 and 1 give the one with 1.
                                // Its search fields are copied onto the style main.
                                var firstSpecialType = list.OrderBy(t => t.SortCode).FirstOrDefault();
                                dataModel.SpecialStyleMainModel.SearchKey = firstSpecialType.SearchKey;
                                dataModel.SpecialStyleMainModel.DataId = firstSpecialType.DataId;
                                dataModel.SpecialStyleMainModel.SearchParam = firstSpecialType.SearchParam;
                                dataModel.SpecialStyleMainModel.MainStoneMark = firstSpecialType.MainStoneMark;
                            }
                        }
                    }
                }
                else
                {
                    //集合
                    if (specialMainEntity.CategoryId == 11 && specialMainEntity.StyleExtendJson.IsNotEmpty())
                    {
                        List<StyleExtendModel> styleExtendModels = specialMainEntity.StyleExtendJson.ToList<StyleExtendModel>();
                        if (styleExtendModels.IsNotEmptyList())
                        {
                            ResSpecialStyleDetailsModel resSpecial = new ResSpecialStyleDetailsModel();
                            List<ResSpecialStyleDetailsModel> resSpecialStyleDetailsModels = new List<ResSpecialStyleDetailsModel>();
                            foreach (var extend in styleExtendModels)
                            {
                                resSpecial = new ResSpecialStyleDetailsModel()
                                {
                                    DataCategory = extend.DataCategory,
                                    BackgroundImage = extend.BackgroundImage,
                                    BackgroundColor = extend.BackgroundColor
                                };
                                resSpecialStyleDetailsModels.Add(resSpecial);
                            }
                            dataModel.SpecialStyleDetailsModels = resSpecialStyleDetailsModels;
                        }
                    }
                }
                // Success is reported even when no entry survived and the model holds only the
                // main record's fields.
                res.Data = dataModel;
                res.Msg = "获取成功！";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept, joined with the serialized request and this
                // method's name, and passed to Error.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }
    }
}
