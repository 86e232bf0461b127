/*
 * Builds the role list a store sees. It reads active, non-deleted roles that are either shared or
 * owned by the store, ordered by SortCode. It then overlays each role with the store's own setting
 * from CustomerRoleDetailEntity, if one exists.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色权限
    /// </summary>
    public partial class CustomerRoleBLL : StoreQueryBLL<CustomerRoleEntity>
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 门店的角色权限：角色带门店设置的状态（未设置时取角色的默认状态）
        /// </summary>
        /// <param name="queryJson">StoreCustomerId（或 CustomerId）、CustomerRoleId、CategoryId、ChannelId、ChannelIds、SystemMark</param>
        public IEnumerable<ResCustomerRole> GetResCustomerRoles(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // Per the parameter docs, the store id comes from StoreCustomerId or CustomerId. The
            // same id scopes both the roles and the detail rows below.
            string customerId = query.Value("StoreCustomerId", "CustomerId");
            // 角色可为全部门店共用（CustomerId 为空），或只属于某门店
            var expression = QueryJson.Where<CustomerRoleEntity>(query, "CustomerRoleId", "CategoryId", "ChannelId", "SystemMark")
                .In(query, "ChannelIds", "ChannelId")
                .And(t => t.DeleteMark != 1 && t.EnabledMark != 0 && (t.CustomerId == null || t.CustomerId == "" || t.CustomerId == customerId));
            var roles = BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
            // All non-deleted detail rows for this store are loaded once and matched to roles in
            // memory.
            var details = BaseRepository().FindList<CustomerRoleDetailEntity>(t => t.StoreCustomerId == customerId && t.DeleteMark != 1).ToList();
            return roles.Select(t =>
            {
                var res = new ResCustomerRole();
                t.Mapper(ref res);
                // The newest detail wins when a role has several. With no detail, StatusMark keeps
                // the role's own value copied by Mapper. For example, a role with 0 and a store
                // detail with 1 yields 1.
                var detail = details.Where(d => d.CustomerRoleId == t.CustomerRoleId).OrderByDescending(d => d.CreateDate).FirstOrDefault();
                if (detail != null)
                {
                    res.CustomerRoleDetailId = detail.CustomerRoleDetailId;
                    res.StatusMark = detail.StatusMark;
                }
                return res;
            }).ToList();
        }
    }
}
