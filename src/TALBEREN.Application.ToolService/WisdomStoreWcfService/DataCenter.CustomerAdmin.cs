/*
 * Looks up store customer accounts, certificate groups and diamond member data in the WisdomStore
 * database. Each query loads the full table through a fresh repository and filters it in memory.
 * The single-user diamond member lookup reuses the multi-user one with a one-item list.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心：CustomerAdmin 用到的账户与证书查询
    /// </summary>
    public partial class DataCenter
    {
        /// <summary>
        /// Creates a new repository on every call, so nothing is shared between queries.
        /// </summary>
        private static IRepository AccountRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 门店客户账号：按客户ID或客户编码
        /// </summary>
        public ClientCustomerMainEntity GetAccountInfo(string customerId, string enCode)
        {
            // With neither key given every account would match, so null is returned instead of an
            // arbitrary first account.
            if (customerId.IsEmpty() && enCode.IsEmpty())
            {
                return null;
            }
            // An empty key is ignored, so either key alone is enough; when both are given, both
            // must match. Only the first match is returned.
            return AccountRepository().FindList<ClientCustomerMainEntity>()
                .FirstOrDefault(t => (customerId.IsEmpty() || t.CustomerId == customerId) && (enCode.IsEmpty() || t.EnCode == enCode));
        }

        /// <summary>
        /// 证书组：ids 逗号分隔，为空时全部
        /// </summary>
        public List<CertificateCategoryEntity> GetCertificateCategoryList(string ids)
        {
            // A category without a SortCode sorts as 0, which puts it before positive sort codes.
            var list = AccountRepository().FindList<CertificateCategoryEntity>().OrderBy(t => t.SortCode ?? 0).ToList();
            if (ids.IsNotEmpty())
            {
                // IDs are split on commas without trimming, so "a, b" looks for "a" and " b".
                var idList = ids.Split(',');
                list = list.Where(t => idList.Contains(t.CertificateCategoryId)).ToList();
            }
            return list;
        }

        /// <summary>
        /// 门店客户的钻石会员资料（多个）
        /// </summary>
        public List<CustomerPlusEntity> GetAccountPLUSInfoForUserIds(List<string> userIds)
        {
            // userIds must not be null. Only the five diamond-member fields are copied from each
            // matching account.
            return AccountRepository().FindList<ClientCustomerMainEntity>().Where(t => userIds.Contains(t.CustomerId)).Select(t => new CustomerPlusEntity
            {
                CustomerId = t.CustomerId,
                EnCode = t.EnCode,
                PlusMark = t.PlusMark,
                PlusCertificateId = t.PlusCertificateId,
                PlusMallLogo = t.PlusMallLogo
            }).ToList();
        }

        /// <summary>
        /// 门店客户的钻石会员资料
        /// </summary>
        public CustomerPlusEntity GetAccountPLUSInfoForUserId(string userId)
        {
            // Returns null when no account has this CustomerId.
            return GetAccountPLUSInfoForUserIds(new List<string> { userId }).FirstOrDefault();
        }
    }
}
