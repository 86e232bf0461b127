/*
 * Serves the client-facing read side of topics, creative templates, topic styles and activity
 * channels. Each method verifies the caller through VerificationHelp into the shared client field
 * and returns its error unless the code is Success. Most then time their work with a stopwatch
 * into Costtime, and every method wraps an exception with the request JSON and the method name.
 * Several lookups first read the customer's IsCustomActive role mark: 1 scopes the query to the
 * caller's customer id, anything else sends an empty one. Topic detail either lists its enabled
 * types or, when it has none, falls back to style entries stored as JSON.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 客户端构架服务
    /// </summary>
    public partial class ClientService : IClientService
    {
        #region 专题
        #region 专题:列表数据
        /// <summary>
        /// 列表数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResSpecialMainFatModel>> GetSpecialMainModelList(ReqSpecialMainModel data)
        {
            ResEntity<List<ResSpecialMainFatModel>> res = new ResEntity<List<ResSpecialMainFatModel>>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            // The stopwatch starts after verification, so Costtime covers only the lookup work.
            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                ClientEntity customerinfo = TjCommon.GetUser(client);
                ZJCommonInfo bll = new ZJCommonInfo(client);
                // A role mark of 1 scopes the query to the caller's customer; otherwise CustomerId
                // is set to an empty string, overwriting whatever the request sent.
                if (bll.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1)
                {
                    data.CustomerId = customerinfo.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }

                // Only enabled topics are requested; category, channel and the customer id set
                // above go in as query JSON.
                var vlist = bll.GetSpecialMains(new
                {
                    EnabledMark = 1,
                    data.CategoryId,
                    data.ChannelCode,
                    data.CustomerId
                }.ToJson());
                var output = new List<ResSpecialMainFatModel>();
                // Mapper fills the object passed by ref, so a fresh instance is created after each
                // Add; reusing one object would make every list entry the same object holding the
                // last row's values.
                var temp = new ResSpecialMainFatModel();
                foreach (var v in vlist)
                {
                    v.Mapper(ref temp);
                    output.Add(temp);
                    temp = new ResSpecialMainFatModel();
                }
                res.Data = output;
                // RecordCount is the number of rows returned, not a paged total.
                res.RecordCount = output.Count();
            }
            catch (Exception ex)
            {
                // The exception is replaced by one whose message has the request JSON appended,
                // and the current method name is passed with it.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            // Costtime is filled in after the try on both the success and the error path.
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #endregion

        #region 专题:实体
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResSpecialMainModel> GetSpecialMainModel(ReqSpecialMainModel data)
        {
            ResEntity<ResSpecialMainModel> res = new ResEntity<ResSpecialMainModel>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // An empty id returns Failed right away, before Costtime is filled in at the end.
                if (data.SpecialMainId.IsEmpty())
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "专题ID不能为空！";
                    res.Data = null;
                    return res;
                }
                var vbll = new StoreSpecialMainBLL();
                // A topic that is missing or not enabled is reported as absent.
                var v = vbll.GetEntityByQuery(new { data.SpecialMainId }.ToJson());
                if (v == null || v.EnabledMark != 1)
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "专题不存在，请重新打开！";
                    res.Data = null;
                    return res;
                }
                ClientEntity customerinfo = TjCommon.GetUser(client);
                var r_output = new ResSpecialMainModel();
                v.Mapper(ref r_output);

                // The topic's enabled types are loaded and ordered by SortCode, which fixes the
                // order of the returned list.
                var vlist_2 = new StoreSpecialTypeBLL().GetWcfList(new { EnabledMark = 1, data.SpecialMainId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                if (vlist_2.IsNotEmptyList())
                {
                    // Types whose DataCategory is not 1 are collected so that one details query,
                    // with their ids joined by commas, serves them all.
                    var _ids = vlist_2.Where(t => t.DataCategory != 1).Select(t => t.SpecialTypeId);
                    var specialDetails = new ZJCommonInfo(client).GetSpecialDetails(new { EnabledMark = 1, SpecialTypeId = string.Join(",", _ids) }.ToJson());

                    var vlist = new List<ResSpecialTypeModel>();
                    var temp = new ResSpecialTypeModel();
                    var dataInfo = new ZJDataInfoV2(client);
                    foreach (var t in vlist_2)
                    {
                        // SearchKey is set on every type from its DataCategory before mapping.
                        t.SearchKey = TjCommon.ConvertSearchKey(t.DataCategory);
                        if (t.DataCategory != 1)
                        {
                            #region 获取DataId
                            // The first enabled detail for this type supplies DataId; with no
                            // detail, DataId keeps its loaded value.
                            var detail = specialDetails.Where(t2 => t2.SpecialTypeId == t.SpecialTypeId).FirstOrDefault();
                            if (detail.IsNotEmpty())
                            {
                                t.DataId = detail.DataId;
                            }
                            #endregion
                        }
                        else
                        {
                            // For DataCategory 1 the type's own id serves as DataId.
                            t.DataId = t.SpecialTypeId;
                        }
                        // Same fresh-instance rule as in the list method: temp is replaced after
                        // each Add.
                        t.Mapper(ref temp);
                        vlist.Add(temp);
                        temp = new ResSpecialTypeModel();
                    }
                    r_output.SpecialTypeModelList = vlist;
                }
                else
                {
                    // With no enabled types, the topic's StyleExtendJson, when present, is parsed
                    // into style details instead, and SpecialTypeModelList stays as mapped.
                    if (v.StyleExtendJson.IsNotEmpty())
                    {
                        var vlist = v.StyleExtendJson.ToList<StyleExtendModel>();
                        if (vlist.IsNotEmptyList())
                        {
                            var temp = new ResSpecialStyleDetailsModel();
                            var output = new List<ResSpecialStyleDetailsModel>();
                            foreach (var t in vlist)
                            {
                                // A DataCategory of 0 is reported as 11; other values and both
                                // background fields pass through unchanged.
                                temp = new ResSpecialStyleDetailsModel()
                                {
                                    DataCategory = t.DataCategory == 0 ? 11 : t.DataCategory,
                                    BackgroundImage = t.BackgroundImage,
                                    BackgroundColor = t.BackgroundColor
                                };
                                output.Add(temp);
                            }
                            r_output.SpecialStyleDetailsModels = output;
                        }

                    }
                }

                res.Data = r_output;
                res.Msg = "获取成功！";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #endregion

        #endregion

        #region 活动
        #region 获取通用活动接口地址参数列表数据
        /// <summary>
        /// 获取通用活动接口地址参数列表数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResSpecialStyleMainModel>> GetSpecialStyleMainModelList(ReqSpecialMainModel data)
        {
            ResEntity<List<ResSpecialStyleMainModel>> res = new ResEntity<List<ResSpecialStyleMainModel>>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // All styles matching the topic id are mapped one by one; no enabled filter is
                // sent, and Code and Msg stay as Create set them.
                var v_list = new StoreSpecialStyleMainBLL().GetWcfList(new { data.SpecialMainId }.ToJson());
                var vlist = new List<ResSpecialStyleMainModel>();
                var temp = new ResSpecialStyleMainModel();
                foreach (var v in v_list)
                {
                    v.Mapper(ref temp);
                    vlist.Add(temp);
                    temp = new ResSpecialStyleMainModel();
                }
                res.Data = vlist;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #endregion

        #region 获取创意活动模板列表数据
        /// <summary>
        /// 获取创意活动模板列表数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResSpecialStaticMainModel>> GetSpecialStaticMainList(ReqSpecialMainModel data)
        {
            ResEntity<List<ResSpecialStaticMainModel>> res = new ResEntity<List<ResSpecialStaticMainModel>>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // Either a template id or a channel code must be given; with neither the call
                // fails.
                if (data.SpecialStaticMainId.IsEmpty() && data.ChannelCode.IsEmpty())
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "活动频道不能为空！";
                    res.Data = null;
                    return res;
                }
                ClientEntity customerinfo = TjCommon.GetUser(client);
                ZJCommonInfo bll = new ZJCommonInfo(client);
                if (bll.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1)
                {
                    data.CustomerId = customerinfo.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }
                Pagination pagination = ConvertObject.ComparePage(data.Pagination);
                var v_list = new StoreSpecialStaticMainBLL().GetWcfList(new { data.SpecialStaticMainId, data.ChannelCode, data.CustomerId }.ToJson(), pagination);
                // An empty page is reported as Failed rather than as a successful empty list.
                if (!v_list.IsNotEmptyList())
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "专题不存在！";
                    res.Data = null;
                    return res;
                }
                // The paged rows are returned as a list; no RecordCount is set here.
                res.Data = v_list.ToList();
                res.Msg = "获取成功！";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #endregion

        #region 创意活动模板:实体
        /// <summary>
        /// 创意活动模板:实体
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<ResSpecialStaticMainModel> GetSpecialStaticMainModel(ReqSpecialMainModel data)
        {
            ResEntity<ResSpecialStaticMainModel> res = new ResEntity<ResSpecialStaticMainModel>().Create();

            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            Stopwatch stopwatch = CommonHelper.TimerStart();
            try
            {
                // The template id is required here, while the list method accepts a channel code
                // instead.
                if (data.SpecialStaticMainId.IsEmpty())
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "活动ID不能为空！";
                    res.Data = null;
                    return res;
                }
                var bll = new StoreSpecialStaticMainBLL();
                ClientEntity customerinfo = TjCommon.GetUser(client);
                ZJCommonInfo bll2 = new ZJCommonInfo(client);
                // Same IsCustomActive scoping as above: 1 sends the caller's customer id, anything
                // else an empty one.
                if (bll2.GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "IsCustomActive" }).Data.ToInt() == 1)
                {
                    data.CustomerId = customerinfo.CustomerId;
                }
                else
                {
                    data.CustomerId = "";
                }
                var v = bll.GetEntityByQuery(new { data.SpecialStaticMainId, data.ChannelCode, data.CustomerId }.ToJson());
                // A template that is missing or not enabled is reported as absent.
                if (v == null || v.EnabledMark != 1)
                {
                    res.Code = EnumCode.Failed;
                    res.Msg = "专题不存在！";
                    res.Data = null;
                    return res;
                }
                var r_output = new ResSpecialStaticMainModel();
                v.Mapper(ref r_output);
                // CoverPicture is overwritten with BackPicture after mapping, so clients read the
                // background image as the cover.
                r_output.CoverPicture = r_output.BackPicture;

                var vbll2 = new StoreSpecialStaticDetailsBLL();
                // Only enabled details are loaded, ordered by SortCode; with none,
                // SpecialStaticDetailModels stays as mapped.
                var vlist = vbll2.GetWcfList(new { EnabledMark = 1, data.SpecialStaticMainId }.ToJson()).OrderBy(t => t.SortCode).ToList();
                if (vlist.IsNotEmptyList())
                {
                    var vlist_2 = new List<ResSpecialStaticDetailModel>();
                    var temp = new ResSpecialStaticDetailModel();
                    foreach (var t in vlist)
                    {
                        t.Mapper(ref temp);
                        vlist_2.Add(temp);
                        temp = new ResSpecialStaticDetailModel();
                    }
                    r_output.SpecialStaticDetailModels = vlist_2;
                }
                res.Data = r_output;
                res.Msg = "获取成功！";
                res.Code = EnumCode.Success;
            }
            catch (Exception ex)
            {
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }
            res.Costtime = CommonHelper.TimerEnd(stopwatch);
            return res;
        }
        #endregion

        #region 活动频道列表
        /// <summary>
        /// 活动频道列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResEntity<List<ResActiveChannelModel>> GetActiveChannelList(ReqActiveChannelModel data)
        {
            // Unlike the other methods, the result is built without Create() and no stopwatch is
            // used, so Costtime is never filled in here.
            ResEntity<List<ResActiveChannelModel>> res = new ResEntity<List<ResActiveChannelModel>>();

            client = new VerificationHelp().Verification();

            if (client.Code != EnumCode.Success)
            {
                res.Error(client);
                return res;
            }

            try
            {
                ClientEntity customerinfo = TjCommon.GetUser(client);
                // Only channels whose code is one of "1" to "4" are returned, after filtering to
                // enabled channels of the caller's customer and ordering by SortCode.
                List<string> channelCodes = new List<string> { "1", "2", "3", "4" };
                var vlist = new StoreActiveChannelsBLL().GetWcfList(new { EnabledMark = 1, customerinfo.CustomerId }.ToJson()).
                    Where(t => channelCodes.Contains(t.ChannelCode)).
                    OrderBy(t => t.SortCode);

                res.Data = vlist != null ? vlist.ToList() : null;
                // RecordCount is the number of channels left after the code filter.
                res.RecordCount = res.Data.Count();
                res.Msg = "请求成功！";
                return res;
            }
            catch (Exception ex)
            {
                // On an exception Msg does not get the success text; the wrapped error carries the
                // request JSON and the method name.
                res.Error(new Exception(ex.Message + ";ErrData:" + data.ToJson()), MethodBase.GetCurrentMethod().Name);
            }

            return res;
        }
        #endregion
        #endregion
    }
}
