/*
 * Exposes a WCF service that fetches category and classification lists for the verified caller and
 * reshapes them for the client. The methods GetCategory, ClassificationList and IndexCategoryData
 * follow one pattern: verify the request, fill a WcfBaseEntity with the user's id, token, time and
 * sign, call the shared dataService, then map each returned item into a local type.
 * ClassificationList and IndexCategoryData add image URLs on the way. IndexCategoryData also keeps
 * its result in the shared redisCache. GetClassificationList instead calls ZJDataInfo. Every
 * method stores its verification result in the instance field client.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using TALBEREN.Application.ToolWcfService.Common.Help;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using evrador_Client_References.ICyteVexDataApiServiceReference;
using ResWinCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinCategoryData;
using ResWinClassificationList = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinClassificationList;
using ResWinIndexCategoryData = zbs_Client_References.ICyteVexDataApiServiceReference.ResWinIndexCategoryData;
using WcfBaseEntity = zbs_Client_References.ICyteVexDataApiServiceReference.WcfBaseEntity;

namespace TALBEREN.Application.ToolWcfService
{
    [System.ServiceModel.ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public partial class StoreData : IStoreData
    {
        public void DoWork()
        {
        } 
        /// <summary>
        /// Static, so one cache instance is shared by every service instance and is created only by
        /// the first constructor that finds it null.
        /// </summary>
        public static IStackCache redisCache;
        public StoreData()
        {
            if (redisCache == null)
            {
                redisCache = CacheFactory.StackCaChe();
            }
            // The shared client is rebuilt when it is missing or has moved to the Faulted state,
            // because a faulted WCF channel cannot be used for further calls.
            if (dataService == null || (dataService as System.ServiceModel.ICommunicationObject)?.State == System.ServiceModel.CommunicationState.Faulted)
            {
                dataService = new DataApiClient();
            }
        }
        /// <summary>
        /// Holds the result of the latest verification on this instance. GetClassificationList
        /// reuses it when an earlier call on the same instance has already set it.
        /// </summary>
        RequestHead<ClientEntity> client;

        /// <summary>
        /// One proxy shared by all instances. The constructor replaces it when it is null or
        /// faulted.
        /// </summary>
        public static IDataApi dataService;
        public ResListEntity<List<ResWinCategoryData>> GetCategory(WcfBaseEntity data)
        {
            ResListEntity<List<ResWinCategoryData>> dataEntity = new ResListEntity<List<ResWinCategoryData>>();
            // A failed verification returns at once through dataEntity.Error, with no remote call
            // and no Costtime.
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                dataEntity.Error(client);
                return dataEntity;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                WcfBaseEntity wcfBaseEntity = new WcfBaseEntity();
                // When the caller sends an entity, that same object is reused and its identity and
                // sign fields are overwritten below. Only its other fields pass through unchanged.
                if (data != null)
                {
                    wcfBaseEntity = data;
                }

                var user = TjCommon.GetUser(client);
                wcfBaseEntity.UserId = user.CustomerId;
                wcfBaseEntity.Device = 34;
                wcfBaseEntity.OnlineMark = user.Token;
                wcfBaseEntity.Time = TjCommon.Gettime("0", 6);
                wcfBaseEntity.VerId = "1";
                // The sign is computed from Time, Device, UserId, VerId and OnlineMark, so it must
                // come after all five are set. Changing any of them afterwards would make the sign
                // stale.
                wcfBaseEntity.Sign = ValidateHelper.GetOutSign(wcfBaseEntity.Time, wcfBaseEntity.Device, wcfBaseEntity.UserId, wcfBaseEntity.VerId, wcfBaseEntity.OnlineMark);
                WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua res = dataService.IndexCategoryData(wcfBaseEntity);
                dataEntity.Data = null;
                if (res.Code == Code.Success)
                {
                    // Only the entry whose CategoryName is "款式" is kept. If none matches,
                    // FirstOrDefault returns null, the CategoryData access throws, and the catch
                    // turns it into an error response.
                    var data2 = res.Data.Where(t => t.CategoryName == "款式").FirstOrDefault().CategoryData;
                    if (data2.Count() > 0)
                    {
                        List<ResWinCategoryData> data3 = new List<ResWinCategoryData>();
                        foreach (var item in data2)
                        {
                            ResWinCategoryData item1 = new ResWinCategoryData();
                            // Mapper copies each remote item into the ResWinCategoryData type from
                            // the zbs reference, which is the type the response list is declared
                            // with.
                            item.Mapper(ref item1);
                            data3.Add(item1);
                        }
                        data2 = data3.ToArray();
                    }
                    dataEntity.Data = data2.ToList();
                    dataEntity.RecordCount = dataEntity.Data.Count();
                }
                // Code and Msg are copied even on failure, in which case Data stays null.
                dataEntity.Code = res.Code;
                dataEntity.Msg = res.Msg;
                dataEntity.Costtime = CommonHelper.TimerEnd(watch);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the remote call, becomes an error response
                // built from the exception and this method's name. Costtime is then not set.
                dataEntity.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return dataEntity;
        }
        public ResListEntity<List<ResWinClassificationList>> ClassificationList(WcfBaseEntity data)
        {
            ResListEntity<List<ResWinClassificationList>> dataEntity = new ResListEntity<List<ResWinClassificationList>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                dataEntity.Error(client);
                return dataEntity;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                WcfBaseEntity wcfBaseEntity = new WcfBaseEntity();
                if (data != null)
                {
                    wcfBaseEntity = data;
                }
                var user = TjCommon.GetUser(client);
                wcfBaseEntity.UserId = user.CustomerId;
                wcfBaseEntity.Device = 34;
                wcfBaseEntity.OnlineMark = user.Token;
                wcfBaseEntity.Time = TjCommon.Gettime("0", 6);
                wcfBaseEntity.VerId = "1";
                wcfBaseEntity.Sign = ValidateHelper.GetOutSign(wcfBaseEntity.Time, wcfBaseEntity.Device, wcfBaseEntity.UserId, wcfBaseEntity.VerId, wcfBaseEntity.OnlineMark);
                WcfResultEntityOfArrayOfResWinClassificationListYSshX9Ua res = dataService.ClassificationList(wcfBaseEntity);
                dataEntity.Data = null;
                if (res.Code == Code.Success)
                {
                    // v is a fixed folder segment placed in every image URL built below.
                    string v = "v20220409";
                    // If the service returns no Data, data2 is null and the Count call throws,
                    // which the catch reports as an error.
                    var data2 = res.Data?.ToList();
                    if (data2.Count() > 0)
                    {
                        List<ResWinClassificationList> data3 = new List<ResWinClassificationList>();
                        foreach (var item in data2)
                        {
                            ResWinClassificationList item1 = new ResWinClassificationList();
                            item.Mapper(ref item1);
                            // For example, ClassificationId 12 gives the aliossUrl setting, then
                            // "categoryImage/Classification/", v, "/12.png", then "?v=" and the
                            // text from Str.GenUniqueText.
                            item1.ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + v + "/" + item1.ClassificationId + ".png" + "?v=" + Str.GenUniqueText();
                            data3.Add(item1);
                        }
                        data2 = data3;
                    }
                    dataEntity.Data = data2;
                    dataEntity.RecordCount = dataEntity.Data.Count();
                }
                dataEntity.Code = res.Code;
                dataEntity.Msg = res.Msg;
                dataEntity.Costtime = CommonHelper.TimerEnd(watch);
            }
            catch (Exception ex)
            {
                dataEntity.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return dataEntity;
        }
        public ResListEntity<List<ResWinIndexCategoryData>> IndexCategoryData(WcfBaseEntity data)
        {
            ResListEntity<List<ResWinIndexCategoryData>> dataEntity = new ResListEntity<List<ResWinIndexCategoryData>>();
            client = new VerificationHelp().Verification();
            if (client.Code != EnumCode.Success)
            {
                dataEntity.Error(client);
                return dataEntity;
            }
            Stopwatch watch = CommonHelper.TimerStart();
            try
            {
                var user = TjCommon.GetUser(client);
                string cacheKey = "";
                // The key holds only the method name, not the user or the request data. One cached
                // result is therefore served to every caller until it expires.
                cacheKey = $"ToolWcfService_StoreData_{System.Reflection.MethodBase.GetCurrentMethod().Name}_";
                // The user is already looked up before the cache check. On a hit, this call's
                // Stopwatch is ignored and the stored Costtime is returned.
                var cacheList = redisCache.GetCache<ResListEntity<List<ResWinIndexCategoryData>>>(cacheKey);
                // A cached entry is used only when its RecordCount is above zero. An empty or
                // failed result stored earlier is fetched again from the service.
                if (cacheList != null && cacheList.RecordCount > 0)
                {
                    return cacheList;
                }
                var wcfBaseEntity = new WcfBaseEntity();
                if (data != null)
                {
                    wcfBaseEntity = data;
                }
                wcfBaseEntity.UserId = user.CustomerId;
                wcfBaseEntity.Device = 34;
                wcfBaseEntity.OnlineMark = user.Token;
                wcfBaseEntity.Time = TjCommon.Gettime("0", 6);
                wcfBaseEntity.VerId = "1";
                wcfBaseEntity.Sign = ValidateHelper.GetOutSign(wcfBaseEntity.Time, wcfBaseEntity.Device, wcfBaseEntity.UserId, wcfBaseEntity.VerId, wcfBaseEntity.OnlineMark);
                WcfResultEntityOfArrayOfResWinIndexCategoryDataYSshX9Ua res = dataService.IndexCategoryData(wcfBaseEntity);

                dataEntity.Data = null;
                // Msg is copied before the Code check, so it is set on both success and failure.
                dataEntity.Msg = res.Msg;
                if (res.Code == Code.Success)
                {
                    List<ResWinIndexCategoryData> data3 = new List<ResWinIndexCategoryData>();
                    foreach (var item in res.Data)
                    {
                        ResWinIndexCategoryData item1 = new ResWinIndexCategoryData();
                        item.Mapper(ref item1);
                        // Items with an empty CategoryData keep the mapped copy item1 unchanged.
                        // If CategoryData is null, Count throws and the catch handles it.
                        if (item.CategoryData.Count() > 0)
                        {
                            // Only the "品类" group gets image URLs, built from each CategoryId in
                            // the same way as ClassificationList builds them from
                            // ClassificationId.
                            if (item.CategoryName == "品类")
                            {
                                string v = "v20220409";
                                List<ResWinCategoryData> data4 = new List<ResWinCategoryData>();
                                foreach (var item2 in item.CategoryData)
                                {
                                    ResWinCategoryData data5 = new ResWinCategoryData();
                                    item2.Mapper(ref data5);
                                    data5.ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + v + "/" + data5.CategoryId + ".png" + "?v=" + Str.GenUniqueText();
                                    data4.Add(data5);
                                }
                                item1.CategoryData = data4.ToArray();
                            }
                            else
                            {
                                // For other non-empty groups, the mapped copy is dropped and the
                                // original remote item is added as is.
                                item1 = item;
                            }
                        }
                        data3.Add(item1);
                    }
                    dataEntity.Data = data3;
                    dataEntity.RecordCount = dataEntity.Data.Count();
                }
                dataEntity.Code = res.Code;
                dataEntity.Costtime = CommonHelper.TimerEnd(watch);
                // The result is written after success or a failed Code alike, expiring after the
                // number of minutes in the DataExpireTime setting. Image URLs, with their
                // GenUniqueText query values, are served unchanged from cache until then. The
                // write is skipped when an exception reaches the catch.
                redisCache.WriteCache(dataEntity, cacheKey, DateTime.Now.AddMinutes(Config.GetValue("DataExpireTime").ToInt()));
            }
            catch (Exception ex)
            {
                dataEntity.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return dataEntity;
        }

        public ResListEntity<List<ResCategoryData>> GetClassificationList(WcfBaseEntity data)
        {
            Stopwatch watch = CommonHelper.TimerStart();
            ResListEntity<List<ResCategoryData>> dataEntity = new ResListEntity<List<ResCategoryData>>();
            // Unlike the other methods, verification runs only when this instance has no client
            // yet. An earlier result on the same instance, successful or not, is reused.
            if (client == null)
            {
                client = new VerificationHelp().Verification();
            }
            if (client.Code != EnumCode.Success)
            {
                dataEntity.Error(client);
                return dataEntity;
            }
            StoreBaseEntity entity = new StoreBaseEntity();
            // The incoming data is copied into a StoreBaseEntity for ZJDataInfo. Unlike the other
            // methods, no user fields or sign are set here.
            data.Mapper(ref entity);
            var ret = new ZJDataInfo(client).GetClassificationList(entity, client);
            // A failure from ZJDataInfo is passed on with its Code and Msg, zero records and no
            // Costtime.
            if (ret.Code != EnumCode.Success)
            {
                dataEntity.Data = null;
                dataEntity.RecordCount = 0;
                dataEntity.Code = ret.Code;
                dataEntity.Msg = ret.Msg;
                return dataEntity;
            }
            // There is no try/catch in this method. If no "品类" entry exists, the resulting
            // exception leaves the method, and IncludeExceptionDetailInFaults sends its details
            // back in the fault.
            dataEntity.Data = ret.Data.Where(t => t.CategoryName == "品类").FirstOrDefault().CategoryData;
            dataEntity.RecordCount = dataEntity.Data.Count();
            dataEntity.Code = ret.Code;
            dataEntity.Msg = ret.Msg;
            dataEntity.Costtime = CommonHelper.TimerEnd(watch);
            return dataEntity;
        }
    }
}
