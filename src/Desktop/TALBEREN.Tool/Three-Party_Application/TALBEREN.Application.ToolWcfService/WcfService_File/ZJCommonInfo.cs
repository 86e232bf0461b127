/*
 * Exposes site-wide lookup queries for special-topic home content and shop style categories and
 * details, each fronted by a Redis cache. Each method may first replace the class's shared client
 * field with the caller's request head. It then builds a cache key and returns a non-null cached
 * list if one exists. Otherwise it loads from the matching BLL's GetWcfList and writes the result
 * back with StaticDataExpireTime minutes of expiry, but only when the list is non-empty.
 * Exceptions are logged through Utils.Info rather than rethrown, so callers receive whatever list
 * was built so far, usually empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolService;
using TALBEREN.Application.ToolEntity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ServiceModel;
using Learun.Cache.Factory;
using Learun.Cache.Base;
using Learun.Util;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 
    /// 网站公共信息
    /// 
    /// 描 述：主要用于智产平台的基础资料查询
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 
        /// 获取专题首页内容
        /// 
        /// 入 参：
        /// (
        ///  queryJson：json字符串
        /// )
        /// 
        /// queryJson参数说明
        /// {
        ///  CustomerId:公司id,必填,
        ///  ChannelCode:应用渠道编码,必填,
        ///  SpecialMainId:专题id,非必填
        ///  CategoryId:专题分类id（bt_specialcategory）,非必填
        /// }
        /// 
        /// </summary>
        /// <param name="page">分页</param>
        /// <param name="Client">访问对象</param>
        public List<SpecialMainEntity> GetSpecialMains(string queryJson, Pagination page = null, RequestHead<ClientEntity> Client = null)
        {
            // Starts as an empty list so that a failure before the BLL query still returns an
            // empty, non-null list.
            List<SpecialMainEntity> specialMainEntities = new List<SpecialMainEntity>();
            // The shared client field is overwritten only when a request head is passed; a null
            // argument leaves the previous value in place.
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // Each filter that is present is appended in a fixed order: CustomerId,
                // ChannelCode, CategoryId, SpecialMainId. Absent fields add nothing.
                string key = "ToolWcfService_ZJCommonInfo_GetSpecialMains";
                bool IsCachePage = true;
                if (queryJson.IsNotEmpty())
                {
                    if (!queryJson.IsEmpty())
                    {
                        JObject jsonObj = queryJson.ToJObject();
                        if (jsonObj["CustomerId"].IsNotEmpty())
                        {
                            key = key + "_" + jsonObj["CustomerId"].ToString();
                        }
                        if (jsonObj["ChannelCode"].IsNotEmpty())
                        {
                            key = key + "_" + jsonObj["ChannelCode"].ToString();
                        }
                        if (jsonObj["CategoryId"].IsNotEmpty())
                        {
                            key = key + "_" + jsonObj["CategoryId"].ToString();
                        }
                        if (jsonObj["SpecialMainId"].IsNotEmpty())
                        {
                            key = key + "_" + jsonObj["SpecialMainId"].ToString();
                        }
                    }
                    // Only the first five pages are cached. For example, CustomerId "C1",
                    // ChannelCode "W" and page 2 with 10 rows sorted by "Sort" "asc" give the key
                    // "ToolWcfService_ZJCommonInfo_GetSpecialMains_C1_W_2_10_Sort_asc".
                    if (page.IsNotEmpty() && IsCachePage)
                    {
                        if (page.page <= 5 && IsCachePage)
                        {
                            key = key + "_" + page.page;
                            key = key + "_" + page.rows;
                            key = key + "_" + page.sidx;
                            key = key + "_" + page.sord;
                            IsCachePage = true;
                        }
                        else
                        {
                            // Page 6 and later turn caching off for this call, so both the cache
                            // read and the cache write are skipped and the BLL is queried every
                            // time.
                            IsCachePage = false;
                        }
                    }
                }
                if (IsCachePage)
                {
                    // 先获取缓存，有缓存先取缓存数据
                    List<SpecialMainEntity> specialMains = redisCache.GetCache<List<SpecialMainEntity>>(key);
                    // Any non-null cached list is returned as is, including an empty one.
                    if (specialMains != null)
                    {
                        return specialMains;
                    }
                }
                StoreSpecialMainBLL specialMainBLL = new StoreSpecialMainBLL();
                // The raw queryJson and page go to the BLL unchanged; the cache key only mirrors
                // them.
                specialMainEntities = specialMainBLL.GetWcfList(queryJson, page).ToList();
                // Empty results are never written, so a query that matches nothing reaches the BLL
                // on every call.
                if (IsCachePage && specialMainEntities.IsNotEmptyList())
                {
                    // 写入缓存
                    redisCache.WriteCache(specialMainEntities, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                }
            }
            catch (Exception ex)
            {
                // Only the method name and the exception message are logged. The method still
                // returns normally with the list as it stood when the exception was thrown.
                Utils.Info(MethodInfo.GetCurrentMethod().Name, "ErrMsg:" + ex.Message);
            }
            return specialMainEntities;
        }

        /// <summary>
        /// 
        /// 获取微店样式分类
        /// 
        /// </summary>
        /// <param name="Client">访问对象</param>
        public List<ResSpecialStyleMainModel> GetResSpecialStyleMains(string queryJson, RequestHead<ClientEntity> Client = null)
        {
            List<ResSpecialStyleMainModel> results = new List<ResSpecialStyleMainModel>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // The key is fixed and does not depend on queryJson, so every caller shares one
                // cached list whatever filter it passes.
                string key = "ToolWcfService_ZJCommonInfo_GetResSpecialStyleMains";
                bool IsCachePage = true;
                if (IsCachePage)
                {
                    // 先获取缓存，有缓存先取缓存数据
                    List<ResSpecialStyleMainModel> reses = redisCache.GetCache<List<ResSpecialStyleMainModel>>(key);
                    if (reses != null)
                    {
                        results = reses;
                    }
                }
                // Unlike GetSpecialMains, a cached list that is empty counts as a miss and
                // triggers a reload from the BLL.
                if (!results.IsNotEmptyList())
                {
                    StoreSpecialStyleMainBLL sbll = new StoreSpecialStyleMainBLL();
                    // The BLL always receives ChannelId = 1, not the caller's queryJson.
                    string json = new { ChannelId = 1 }.ToJson();
                    results = sbll.GetWcfList(json, null).ToList();
                    if (IsCachePage && results.IsNotEmptyList())
                    {
                        // 写入缓存
                        redisCache.WriteCache(results, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.Info(MethodInfo.GetCurrentMethod().Name, "ErrMsg:" + ex.Message);
            }
            return results;
        }

        /// <summary>
        /// 
        /// 获取微店样式详情
        /// 
        /// </summary>
        /// <param name="Client">访问对象</param>
        public IEnumerable<ResSpecialStyleDetailsModel> GetResSpecialStyleDetails(string queryJson, RequestHead<ClientEntity> Client = null)
        {
            List<ResSpecialStyleDetailsModel> results = new List<ResSpecialStyleDetailsModel>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                // As with the style categories, the key is constant and ignores queryJson, so one
                // cached list serves all callers.
                string key = "ToolWcfService_ZJCommonInfo_GetResSpecialStyleDetails";
                bool IsCachePage = true;
                if (IsCachePage)
                {
                    // 先获取缓存，有缓存先取缓存数据
                    List<ResSpecialStyleDetailsModel> specialMains = redisCache.GetCache<List<ResSpecialStyleDetailsModel>>(key);
                    if (specialMains != null)
                    {
                        results = specialMains;
                    }
                }
                // An empty cached list is treated like a missing one, so the details are loaded
                // again from the BLL.
                if (!results.IsNotEmptyList())
                {
                    StoreSpecialStyleDetailsBLL sdbll = new StoreSpecialStyleDetailsBLL();
                    // The query is hard-wired to ChannelId = 1 with no paging.
                    string json = new { ChannelId = 1 }.ToJson();
                    results = sdbll.GetWcfList(json, null).ToList();
                    if (IsCachePage && results.IsNotEmptyList())
                    {
                        // 写入缓存
                        redisCache.WriteCache(results, key, DateTime.Now.AddMinutes(StaticDataExpireTime));
                    }
                }
            }
            catch (Exception ex)
            {
                // After a failure, the method returns the cached or partly loaded list, which is
                // empty if nothing was loaded.
                Utils.Info(MethodInfo.GetCurrentMethod().Name, "ErrMsg:" + ex.Message);
            }
            return results;
        }

    }
}
