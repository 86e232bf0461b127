using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using Learun.DataBase.Repository;
using Learun.Util;
using System;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService.WisdomStore;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    public partial class PriceMechanismCenter
    {
        /// <summary>
        /// 客户当前的定价方式（客户表中的新版金价设置）
        /// </summary>
        /// <param name="customerId">客户ID</param>
        /// <param name="redisFlag">是否走缓存</param>
        public ClientCustomerMain GetMode(string customerId, bool redisFlag = true)
        {
            string cacheKey = "ToolWcfService_PriceMechanismCenter_GetMode:" + customerId;
            var cache = CacheFactory.StackCaChe();
            if (redisFlag)
            {
                var cached = cache.GetCache<ClientCustomerMain>(cacheKey);
                if (cached != null)
                {
                    return cached;
                }
            }
            var customer = new RepositoryFactory().BaseRepository("WisdomStore").FindEntity<ClientCustomerMain>(t => t.CustomerId == customerId);
            if (customer != null && redisFlag)
            {
                cache.WriteCache(customer, cacheKey, DateTime.Now.AddMinutes(10));
            }
            return customer;
        }

        /// <summary>
        /// 新版金价设置是否补全：设置中含每一个公共附加费（运营中心客户不需足金999.9）
        /// </summary>
        /// <param name="addPriceSaveId">新版金价设置ID</param>
        /// <param name="four9ToThree9Mark">是否运营中心（四九转三九）客户</param>
        public bool IsCompleteSetup(string addPriceSaveId, bool four9ToThree9Mark)
        {
            if (addPriceSaveId.IsEmpty())
            {
                return false;
            }
            var saved = new RepositoryFactory().BaseRepository("WisdomStore").FindList<ClientV2AddPriceMain>(t => t.AddPriceSaveId == addPriceSaveId)
                .Select(t => (t.PriceAddId ?? "").ToUpper()).ToList();
            var required = new StoreCommonPriceAddBLL().GetList("").Where(t => t.CustomerId.IsEmpty() && t.EnabledMark != 0)
                .Select(t => t.PriceAddId.ToUpper())
                .Where(t => !four9ToThree9Mark || t != EnumPriceAddId.PriceAddId9999.ToUpper());
            return saved.Count > 0 && required.All(saved.Contains);
        }
    }
}
