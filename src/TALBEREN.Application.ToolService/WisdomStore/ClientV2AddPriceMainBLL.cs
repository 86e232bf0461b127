/*
 * Data access for version-2 customer price schemes. GetCustomerList selects customers by their
 * enabled and deleted flags, optionally limited to given login names. GetClientV2AddPriceMains
 * loads scheme gold-type rows for a set of customers, sorted by SortCode. SaveBatch writes schemes
 * with their child rows, gold-type rows with their fees, and each customer's current-scheme fields
 * inside one transaction. Each method gets a fresh repository.
 */
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;

namespace TALBEREN.Application.ToolService.WisdomStore
{
    /// <summary>
    /// 客户售价方案（V2）
    /// </summary>
    public class ClientV2AddPriceMainBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository("WisdomStore");
        }

        /// <summary>
        /// 获取客户
        /// </summary>
        /// <param name="enabledMark">有效标志</param>
        /// <param name="deleteMark">删除标志</param>
        /// <param name="loginNames">登录账号（为空取全部）</param>
        public IEnumerable<ClientCustomerMain> GetCustomerList(int enabledMark, int deleteMark, List<string> loginNames)
        {
            var expression = LinqExtensions.True<ClientCustomerMain>()
                .And(t => (t.EnabledMark ?? 1) == enabledMark && (t.DeleteMark ?? 0) == deleteMark);
            // A null or empty loginNames list adds no login filter, so all customers matching the
            // flags are returned.
            if (loginNames.IsNotEmptyList())
            {
                expression = expression.And(t => loginNames.Contains(t.LoginName));
            }
            return BaseRepository().FindList(expression).ToList();
        }

        /// <summary>
        /// 获取客户的售价方案成色（客户ID为"0"的是模板）
        /// </summary>
        /// <param name="customerIds">客户ID</param>
        public IEnumerable<ClientV2AddPriceMain> GetClientV2AddPriceMains(List<string> customerIds)
        {
            return BaseRepository().FindList<ClientV2AddPriceMain>(t => customerIds.Contains(t.CustomerId)).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 批量保存售价方案：方案、方案成色、金料加价、费用，并把方案设为客户的当前方案
        /// </summary>
        public void SaveBatch(List<ClientV2AddPriceSave> saves, List<ClientV2AddPriceGolds> golds, List<ClientCustomerMain> customers)
        {
            // All inserts and updates share this transaction. Any exception rolls back the whole
            // batch and is rethrown, so a partial batch is never committed.
            IRepository db = BaseRepository().BeginTrans();
            try
            {
                foreach (var save in saves)
                {
                    // Each scheme row is inserted before its AddPriceMains child rows, and empty
                    // child lists are skipped.
                    db.Insert(save);
                    if (save.AddPriceMains.IsNotEmptyList())
                    {
                        db.Insert(save.AddPriceMains);
                    }
                }
                foreach (var gold in golds)
                {
                    db.Insert(gold);
                    if (gold.AddPriceFees.IsNotEmptyList())
                    {
                        db.Insert(gold.AddPriceFees);
                    }
                }
                foreach (var customer in customers)
                {
                    // The entity is rebuilt from just three values: the customer ID,
                    // ShopGoldPriceV2SetId and ShopGoldPriceV2SetMark.
                    db.Update(new ClientCustomerMain { CustomerId = customer.CustomerId, ShopGoldPriceV2SetId = customer.ShopGoldPriceV2SetId, ShopGoldPriceV2SetMark = customer.ShopGoldPriceV2SetMark });
                }
                db.Commit();
            }
            catch
            {
                db.Rollback();
                throw;
            }
        }
    }
}
