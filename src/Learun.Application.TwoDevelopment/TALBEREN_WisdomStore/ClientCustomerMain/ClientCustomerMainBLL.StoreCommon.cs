/*
 * Copies a customer from the ERP into the store customer table. If a row with that CustomerId
 * exists, the call ends. Otherwise the account is fetched from the common service and a new
 * enabled row is inserted.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using zbs_Client_References.IZhaoJinCommonServiceReference;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientCustomerMainBLL
    {
        /// <summary>
        /// 把 ERP 中新注册的客户转入门店客户表（已有时不重复）
        /// </summary>
        /// <param name="customerId">ERP 客户ID</param>
        public void TranceToStomStore(string customerId)
        {
            var db = new RepositoryFactory().BaseRepository("WisdomStore");
            // Returning early makes repeat calls with the same ID leave the table unchanged.
            if (db.FindEntity<ClientCustomerMain>(t => t.CustomerId == customerId) != null)
            {
                return;
            }
            var account = new CommonClient().GetAccountPLUSInfo(new ReqWinAccountPLUSInfo { UserId = customerId });
            // A nonzero Code or missing Data raises an exception, so nothing is inserted for an
            // unknown customer.
            if (account.Code != 0 || account.Data == null)
            {
                throw new System.Exception("ERP 客户不存在：" + customerId);
            }
            // Login name and mobile both take the account's mobile, and user name and contact both
            // take its real name.
            db.Insert(new ClientCustomerMain
            {
                CustomerId = customerId,
                EnCode = account.Data.Encode,
                LoginName = account.Data.Mobile,
                UserName = account.Data.RealName,
                Contact = account.Data.RealName,
                Mobile = account.Data.Mobile,
                EnabledMark = 1,
                DeleteMark = 0
            });
        }
    }
}
