using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色（频道）
    /// </summary>
    public class CustomerRoleBLL : WisdomStoreBLL<CustomerRoleEntity>
    {
        /// <summary>
        /// 门店的角色状态，queryJson：CustomerId、ChannelId；门店未开通时为角色的默认状态
        /// </summary>
        public IEnumerable<ResCustomerRoleModel> GetResCustomerRoles(string queryJson)
        {
            var query = queryJson.ToJObject();
            string customerId = query["CustomerId"]?.ToString();
            var details = BaseRepository().FindList<CustomerRoleDetailEntity>(t => t.StoreCustomerId == customerId).ToList();
            return GetList(new { ChannelId = query["ChannelId"]?.ToString() }.ToJson())
                .Select(role => new { role, detail = details.FirstOrDefault(d => d.CustomerRoleId == role.CustomerRoleId) })
                .Where(t => t.detail != null || t.role.DefaultStatusMark.HasValue)
                .Select(t => new ResCustomerRoleModel
                {
                    CustomerRoleId = t.role.CustomerRoleId,
                    ChannelId = t.role.ChannelId,
                    CustomerId = customerId,
                    StatusMark = t.detail != null ? t.detail.StatusMark : t.role.DefaultStatusMark
                })
                .ToList();
        }
    }
}
