/*
 * Reads store client accounts (ClientCustomerMainEntity) from the WisdomStore database.
 * GetAccounts loads the whole table, narrows it in memory by whichever query keys are present, and
 * orders the result by CreateDate. GetAccountList calls GetAccounts only when an administrator id
 * is given. It then maps each account to ResCustomerModel and hands the sequence to PageSort.Page.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户账号
    /// </summary>
    public partial class ClientCustomerMainBLL
    {
        /// <summary>
        /// 按主键取门店客户账号
        /// </summary>
        public ClientCustomerMainEntity GetEntity(string keyValue)
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindEntity<ClientCustomerMainEntity>(keyValue);
        }

        /// <summary>
        /// 门店客户账号：CustomerId、EnCode、EnabledMark、CustomerAdminMainId、SearchString（编码、用户名、姓名、手机号）
        /// </summary>
        private IEnumerable<ClientCustomerMainEntity> GetAccounts(string queryJson)
        {
            var q = new QueryParam(queryJson);
            // There is no database-side condition here, so every account row is loaded and each
            // filter below runs in memory.
            IEnumerable<ClientCustomerMainEntity> list = new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName).FindList<ClientCustomerMainEntity>();
            string customerId = q.Get("CustomerId");
            // A filter is added only when Get returns a non-null value, so an absent key leaves
            // the list unfiltered.
            if (customerId != null) list = list.Where(t => t.CustomerId == customerId);
            string enCode = q.Get("EnCode");
            if (enCode != null) list = list.Where(t => t.EnCode == enCode);
            int? enabledMark = q.GetInt("EnabledMark");
            // A null EnabledMark counts as 1, the same default Create sets. So EnabledMark=1 also
            // matches accounts whose mark was never stored.
            if (enabledMark != null) list = list.Where(t => (t.EnabledMark ?? 1) == enabledMark);
            string adminId = q.Get("CustomerAdminMainId");
            if (adminId != null) list = list.Where(t => t.CustomerAdminMainId == adminId);
            string search = q.Get("SearchString");
            // This is a case-sensitive substring match on any of code, user name, real name or
            // mobile, with null fields read as empty. For example, "138" matches an account whose
            // Mobile contains "138".
            if (search != null) list = list.Where(t => (t.EnCode ?? "").Contains(search) || (t.UserName ?? "").Contains(search) || (t.RealName ?? "").Contains(search) || (t.Mobile ?? "").Contains(search));
            return list.OrderBy(t => t.CreateDate).ToList();
        }

        /// <summary>
        /// 机构管理员下的门店：CustomerAdminMainId、SearchString；分页
        /// </summary>
        public IEnumerable<ResCustomerModel> GetAccountList(string queryJson, Pagination pagination)
        {
            var q = new QueryParam(queryJson);
            // Without an administrator id the result is an empty list and the pagination object is
            // not touched, so this path never lists every store.
            if (q.Get("CustomerAdminMainId") == null)
            {
                return new List<ResCustomerModel>();
            }
            var list = GetAccounts(queryJson).Select(t =>
            {
                var model = new ResCustomerModel();
                t.Mapper(ref model);
                // Mapper copies the shared fields, and then CustomerEnCode is filled from the
                // entity's EnCode.
                model.CustomerEnCode = t.EnCode;
                return model;
            });
            return PageSort.Page(list, pagination);
        }
    }
}
