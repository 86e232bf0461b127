/*
 * Looks up a tenant's collection dictionary and collection data through the store BLL classes,
 * keyed by the CustomerId of the user that TjCommon.GetUser resolves from a request head. Both
 * public methods first store a non-null request head in the instance field, so a later call
 * without one reuses it. The dictionary lookup checks the shared cache first and, on a miss, loads
 * from the BLL and writes the result back with an expiry. Both methods catch every exception,
 * returning null or an empty list instead.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_Collection;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 数据分析
    /// </summary>
    public class SCDataAnalysis
    {
        /// <summary>
        /// Request head shared by both methods; it is only overwritten when a caller passes a
        /// non-null one.
        /// </summary>
        private TALBEREN.Application.ToolEntity.RequestHead<TALBEREN.Application.ToolEntity.ClientEntity> client;

        /// <summary>   
        /// 对象缓存
        /// </summary>
        public static IStackCache redisCache = CacheFactory.StackCaChe();

        /// <summary>
        /// 获取CollectionDicModels信息
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public Dictionary<int?, string> GetCollectionDicModels(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }

            try
            {
                var _client = TjCommon.GetUser(client);
                // The key carries the CustomerId, so each tenant's dictionary is cached under its
                // own entry.
                var dicKey = ZJCommonInfo.ToolCachedPrefix + "ZJDataInfo_GetCollectionDicModels_" + _client?.CustomerId;
                if (true)
                {
                    var listCache = redisCache.GetCache<Dictionary<int?, string>>(dicKey);
                    if (listCache != null)
                    {
                        return listCache;
                    }

                }
                var List = new StoreCollectionDicBLL().GetCollectionDicModels(new { TenantId = _client?.CustomerId }.ToJson()).ToList();


                if (List != null || List.Count() > 0)
                {
                    Dictionary<int?, string> NewList = new Dictionary<int?, string>();
                    foreach (var item in List)
                    {
                        // Add throws on a repeated DicId, and the catch below then turns the whole
                        // call into a null result.
                        NewList.Add(item.DicId, item.LevelList);
                    }

                    if (true)
                    {
                        // The entry expires DataExpireTime minutes from now, with that setting
                        // converted to an int.
                        redisCache.WriteCache<Dictionary<int?, string>>(NewList, dicKey, DateTime.Now.AddMinutes(ToolCommonHelper.ToInt(ZJCommonInfo.DataExpireTime)));
                    }
                    return NewList;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取CollectionDataModels信息
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public List<CollectionDataModel> GetCollectionDataModels(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
            try
            {
                var _client = TjCommon.GetUser(client);
                // Not cached, unlike the dictionary lookup; on any failure the caller gets an
                // empty list rather than null.
                var List = new StoreCollectionDataBLL().GetCollectionDataModels(new { TenantId = _client?.CustomerId }.ToJson()).ToList();
                return List;
            }
            catch (Exception)
            {
                return new List<CollectionDataModel>();
            }
        }
    }
}
