using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Application.TwoDevelopment;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using zbs_Client_References.ICyteVexDataApiServiceReference;
using ResWinCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinCategoryData;
using ResWinClassificationList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinClassificationList;
using ResWinIndexCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinIndexCategoryData;
using WcfBaseEntity = zbs_Client_References.ICyteVexDataApiServiceReference.WcfBaseEntity;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class StoreDataV2 : IStoreDataV2
    {
        #region 查询类目

        public ResListEntity<List<ResWinCategoryData>> GetCategory(WcfBaseEntity data)
        {
            var result = new ResListEntity<List<ResWinCategoryData>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Successful)
            {
                result.Error(client);
#if DEBUG
                result.Msg += ";客户端异常：" + JsonConvert.SerializeObject(client);
#endif
                return result;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                #region Data 准备参数

                var wdata = new WcfBaseEntity();
                if (data != null)
                {
                    wdata = data;
                }
                var userEntity = TjCommon.GetUser(client);
                wdata.UserId = userEntity.CustomerId;
                wdata.Device = 34;
                wdata.OnlineMark = userEntity.Token;
                wdata.Time = TjCommon.Gettime("0", 6);
                wdata.VerId = "1";
                wdata.Sign = ValidateHelper.GetOutSign(wdata.Time, wdata.Device, wdata.UserId, wdata.VerId, wdata.OnlineMark);
                #endregion
                //接口调用
                var dataJson = dataService.IndexCategoryData(wdata);
                result.Data = null;
                if (dataJson.Code == Code.Successful)
                {
                    var wdataResWinIndexCategoryData = dataJson.Data.Where(t => t.CategoryName == "款式").FirstOrDefault().CategoryData;
                    if (wdataResWinIndexCategoryData.Count() > 0)
                    {
                        var wdataResWinIndexCategoryDatas = new List<ResWinCategoryData>();
                        foreach (var _data1 in wdataResWinIndexCategoryData)
                        {
                            ResWinCategoryData resWinIndexCategoryDataV1 = new ResWinCategoryData();
                            CommonMethod.Mapper(_data1, ref resWinIndexCategoryDataV1);
                            wdataResWinIndexCategoryDatas.Add(resWinIndexCategoryDataV1);
                        }
                        wdataResWinIndexCategoryData = wdataResWinIndexCategoryDatas.ToArray();
                    }
                    result.Data = wdataResWinIndexCategoryData.ToList();
                    result.RecordCount = result.Data.Count();
                }
                result.Code = dataJson.Code;
                result.Msg = dataJson.Msg;
                result.Costtime = CommonHelper.TimerEnd(timer);
#if DEBUG
                result.Msg += ";客户端异常：" + JsonConvert.SerializeObject(client);
#endif

            }
            catch (System.Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        #endregion
        #region 分类列表
        public ResListEntity<List<ResWinClassificationList>> ClassificationList(WcfBaseEntity data)
        {
            var result = new ResListEntity<List<ResWinClassificationList>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Successful)
            {
                result.Error(client);
#if DEBUG
                result.Msg += ";客户端异常：" + JsonConvert.SerializeObject(client);
#endif
                return result;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                #region Data 准备参数

                var wdata = new WcfBaseEntity();
                if (data != null)
                {
                    wdata = data;
                }
                var userEntity = TjCommon.GetUser(client);
                wdata.UserId = userEntity.CustomerId;
                wdata.Device = 34;
                wdata.OnlineMark = userEntity.Token;
                wdata.Time = TjCommon.Gettime("0", 6);
                wdata.VerId = "1";
                wdata.Sign = ValidateHelper.GetOutSign(wdata.Time, wdata.Device, wdata.UserId, wdata.VerId, wdata.OnlineMark);
                #endregion
                //接口调用
                var dataJson = dataService.ClassificationList(wdata);
                
                var classificationVersion = "v20220409";//分类背景图目录，更新版本号以更新图片
                result.Data = null;
                if (dataJson.Code == Code.Successful)
                {
                    var resdata = dataJson.Data?.ToList();
                    if (resdata.Count() > 0)
                    {
                        var resultData = new List<ResWinClassificationList>();
                        foreach (var _data1 in resdata)
                        {
                            ResWinClassificationList resWinClassificationList = new ResWinClassificationList();
                            CommonMethod.Mapper(_data1, ref resWinClassificationList);
                            resWinClassificationList.ImageUrl= Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + resWinClassificationList.ClassificationId+".png?v="+Str.GenUniqueText();
                            resultData.Add(resWinClassificationList);
                        }
                        resdata = resultData;
                    }
                    result.Data = resdata;
                    result.RecordCount = result.Data.Count();
                }
                result.Code = dataJson.Code;
                result.Msg = dataJson.Msg;
                result.Costtime = CommonHelper.TimerEnd(timer);
                
#if DEBUG
                result.Msg += ";客户端异常：" + JsonConvert.SerializeObject(client);
#endif

            }
            catch (System.Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        #endregion
        #region 查询图片类型
        public ResListEntity<List<ResWinIndexCategoryData>> IndexCategoryData(WcfBaseEntity data)
        {
            var result = new ResListEntity<List<ResWinIndexCategoryData>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Successful)
            {
                result.Error(client);
#if DEBUG
                result.Msg += ";客户端异常：" + JsonConvert.SerializeObject(client);
#endif
                return result;
            }
            Stopwatch timer = CommonHelper.TimerStart();
            try
            {
                var userEntity = TjCommon.GetUser(client);
                var cachekey = "ToolWcfService_StoreData_" + MethodBase.GetCurrentMethod().Name + "_";
                var dataresult = redisCache.GetCache<ResListEntity<List<ResWinIndexCategoryData>>>(cachekey);
                if (dataresult != null && dataresult.RecordCount > 0)
                {
                    return dataresult;
                }
                #region Data 准备参数

                var wdata = new WcfBaseEntity();
                if (data != null)
                {
                    wdata = data;
                }
                wdata.UserId = userEntity.CustomerId;
                wdata.Device = 34;
                wdata.OnlineMark = userEntity.Token;
                wdata.Time = TjCommon.Gettime("0", 6);
                wdata.VerId = "1";
                wdata.Sign = ValidateHelper.GetOutSign(wdata.Time, wdata.Device, wdata.UserId, wdata.VerId, wdata.OnlineMark);
                #endregion
                //接口调用
                var dataJson = dataService.IndexCategoryData(wdata);
                
                var classificationVersion = "v20220409";//分类背景图目录，更新版本号以更新图片
                result.Data = null;
                result.Msg = dataJson.Msg;
                if (dataJson.Code == Code.Successful)
                {
                    var resdata = dataJson.Data.ToList();
                    var resultData = new List<ResWinIndexCategoryData>();
                    foreach (var _data1 in resdata)
                    {
                        ResWinIndexCategoryData resWinIndexCategoryDataV1 = new ResWinIndexCategoryData();
                        CommonMethod.Mapper(_data1, ref resWinIndexCategoryDataV1);
                        #region Classification
                        if (_data1.CategoryData.Count() > 0)
                        {
                            if (_data1.CategoryName == "品类")
                            {
                                var resdatascr = new List<ResWinCategoryData>();
                                foreach (var _data in _data1.CategoryData)
                                {
                                    ResWinCategoryData resWinClassificationList = new ResWinCategoryData();
                                    CommonMethod.Mapper(_data, ref resWinClassificationList);
                                    resWinClassificationList.ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + classificationVersion + "/" + resWinClassificationList.CategoryId + ".png?v=" + Str.GenUniqueText();
                                    resdatascr.Add(resWinClassificationList);
                                }
                                resWinIndexCategoryDataV1.CategoryData = resdatascr.ToArray();
                            }
                            else
                            {
                                resWinIndexCategoryDataV1 = _data1;
                            }
                        }
                        #endregion
                        resultData.Add(resWinIndexCategoryDataV1);
                    }

                    result.Data = resultData;
                    result.RecordCount = result.Data.Count();
                }
                result.Code = dataJson.Code;
                result.Costtime = CommonHelper.TimerEnd(timer);
                redisCache.WriteCache(result, cachekey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
            }
            catch (System.Exception ex)
            {
                result.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return result;
        }
        #endregion
        #region 查询类目
        /// <summary>
        /// 类目类型
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ResListEntity<List<ResCategoryData>> GetClassificationList(WcfBaseEntity data)
        {
            Stopwatch timer = CommonHelper.TimerStart();
            var result = new ResListEntity<List<ResCategoryData>>();
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            //查询合法性
            if (client.Code != EnumCode.Successful)
            {
                result.Error(client);
#if DEBUG
                result.Msg += ";客户端异常：" + JsonConvert.SerializeObject(client);
#endif
                return result;
            }

            var indata = new StoreBaseEntity();
            Learun.Util.Common.CommonMethod.Mapper(data, ref indata);

            //接口调用
            var dataResut = new ZJDataInfoV2(client).GetClassificationList(indata, client);
            if (dataResut.Code != EnumCode.Successful)
            {
                result.Data = null;
                result.RecordCount = 0;
                result.Code = dataResut.Code;
                result.Msg = dataResut.Msg;
                return result;
            }
            result.Data = dataResut.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;
            result.RecordCount = result.Data.Count();
            result.Code = dataResut.Code;
            result.Msg = dataResut.Msg;
            result.Costtime = CommonHelper.TimerEnd(timer);
            return result;
        }

        #endregion
    }
}
