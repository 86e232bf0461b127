/*
 * Maps price-add ids to gold names and back, using one Redis-cached dictionary built from the
 * product price relation list. Both lookups first try the cached dictionary and copy it into a
 * shared static field. If the cache is empty, they rebuild the dictionary under locks from
 * GetPriceRelationList, which has its own cached, lock-guarded load. Rebuilt data is written back
 * to the cache only when non-empty, so an empty source is retried on every call.
 */
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJDataInfo
    {

    }
 

    public static class GoldNameHeper
    {
        /// <summary>
        /// 描述：根据金料金额Id获取显示金料金额名称
        /// </summary>
        /// <param name="PriceAddId">金料金额Id</param>
        /// <returns></returns>
        public static string GetBaseGoldName(this string PriceAddId)
        {
            // This key is the same one GetPriceAddIdList reads and writes, so both methods share
            // one cached dictionary.
            var redisCacheKey = "ToolWcfService_ZJDataInfo_GetBaseGoldName_PriceAddSystem";
            var dic = redisCache.GetCache<Dictionary<string, string>>(redisCacheKey);
            if (dic.IsNotEmptyDic())
            {
                PriceAddSystemDic = dic;
            }
            else
            {
                lock (lockObject)
                {
                    // Passing false skips the unlocked cache check and goes straight to the locked
                    // re-read or rebuild; the list returned for the empty name is discarded.
                    GetPriceAddIdList("", false);
                }
            }
            // A missing id yields a default pair whose Value is null, so the result is null rather
            // than an exception.
            return PriceAddSystemDic?.FirstOrDefault(t => t.Key == PriceAddId).Value?.ToString();
        }

        /// <summary>
        /// 描述：根据金料金额名称获取金料金额Id集合
        /// </summary>
        /// <param name="GoldName">金料金额名称</param>
        public static List<string> GetPriceAddIdList(this string GoldName, bool redisFlg = true)
        {
            var redisCacheKey = "ToolWcfService_ZJDataInfo_GetBaseGoldName_PriceAddSystem";
            var dic = redisCache.GetCache<Dictionary<string, string>>(redisCacheKey);
            if (dic.IsNotEmptyDic() && redisFlg)
            {
                PriceAddSystemDic = dic;
            }
            else
            {
                lock (lockObject2)
                {
                    // The cache is re-read inside the lock, so a thread that waited does not
                    // rebuild after another thread has already filled it.
                    dic = redisCache.GetCache<Dictionary<string, string>>(redisCacheKey);
                    if (dic.IsNotEmptyDic())
                    {
                        PriceAddSystemDic = dic;
                    }
                    else
                    {
                        var priceRelationList = GetPriceRelationList();
                        var newDic = new Dictionary<string, string>();
                        foreach (var item in priceRelationList)
                        {
                            // For duplicate ids, the first ParameterA wins; relations (A,"Gold"),
                            // (A,"Silver"), (B,"Gold") give {A:"Gold", B:"Gold"}.
                            if (!newDic.ContainsKey(item.PriceAddId))
                            {
                                newDic.Add(item.PriceAddId, item.ParameterA);
                            }
                        }
                        PriceAddSystemDic = newDic;
                        // An empty dictionary is not cached.
                        if (PriceAddSystemDic.IsNotEmptyDic())
                        {
                            redisCache.WriteCache<Dictionary<string, string>>(PriceAddSystemDic, "ToolWcfService_ZJDataInfo_GetBaseGoldName_PriceAddSystem", DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                        }
                    }
                }
            }
            // This is a reverse lookup that skips empty ids; with {A:"Gold", B:"Gold"}, "Gold"
            // returns [A, B] and an unknown name returns an empty list.
            return PriceAddSystemDic.Where(t => t.Value == GoldName).Select(t => t.Key).Where(t => t.IsNotEmpty()).ToList();
        }

        /// <summary>
        /// 描述：获取金料金额关系信息
        /// </summary>
        public static List<ProductPriceRelationEntity> GetPriceRelationList()
        {
            List<ProductPriceRelationEntity> list = new List<ProductPriceRelationEntity>();
            try
            {
                string redisCacheKey = "ToolWcfService_ZJDataInfo_GetPriceRelationList_";
                // This local is always true, so the cache is always consulted and written.
                bool redisFlg = true;
                if (redisFlg)
                {
                    var resData = redisCache.GetCache<List<ProductPriceRelationEntity>>(redisCacheKey);
                    if (resData.IsNotEmptyList())
                    {
                        return resData;
                    }
                }
                // Double-checked read: only one thread at a time queries the data source after a
                // cache miss.
                lock (lockObject3)
                {
                    var resData = redisCache.GetCache<List<ProductPriceRelationEntity>>(redisCacheKey);
                    if (resData.IsNotEmptyList())
                    {
                        return resData;
                    }
                    var res = new StoreProductPriceRelationBLL().GetList("").ToList();
                    // Only a non-empty result is cached; an empty one leaves the cache unset and
                    // returns the empty list.
                    if (res != null && res.Count() > 0)
                    {
                        list = res;
                        if (redisFlg)
                        {
                            redisCache.WriteCache<List<ProductPriceRelationEntity>>(list, redisCacheKey, DateTime.Now.AddMinutes(Config.GetValue("LongDataExpireTime").ToInt()));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a cache or data-source error, yields an empty list, which
                // the callers turn into an empty dictionary.
                list = new List<ProductPriceRelationEntity>();
            }
            return list;
        }
        private static Learun.Cache.Base.IStackCache redisCache = Learun.Cache.Factory.CacheFactory.StackCaChe();
        /// <summary>
        /// Shared by every caller and replaced as a whole on each refresh, never edited in place.
        /// </summary>
        private static Dictionary<string, string> PriceAddSystemDic = new Dictionary<string, string>();
        public static object lockObject = new object();
        public static object lockObject2 = new object();
        public static object lockObject3 = new object();

    }
}
