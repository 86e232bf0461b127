using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店客户端账号
    /// </summary>
    public interface CustomerMainIBLL
    {
        /// <summary>
        /// 获取账号列表
        /// </summary>
        /// <param name="queryJson">查询参数：StoreCustomerId、CustomerId、EnCode、LoginName、EnabledMark</param>
        IEnumerable<CustomerMainEntity> GetList(string queryJson);

        /// <summary>
        /// 获取账号
        /// </summary>
        /// <param name="keyValue">门店账号ID</param>
        CustomerMainEntity GetEntity(string keyValue);

        /// <summary>
        /// 按条件获取账号
        /// </summary>
        CustomerMainEntity GetEntityByField(Expression<Func<CustomerMainEntity, bool>> condition);

        /// <summary>
        /// 获取登录信息
        /// </summary>
        /// <param name="queryJson">查询参数：StoreCustomerId</param>
        IEnumerable<ResCustomerLogin> GetResCustomer(string queryJson);

        /// <summary>
        /// 获取门店客户端账号列表
        /// </summary>
        /// <param name="queryJson">查询参数：StoreCustomerId（账号本身或其所属客户）、EnCode、EnabledMark</param>
        /// <param name="pagination">分页（为空不分页）</param>
        IEnumerable<ResStoreAccountInfo> GetStoreAccountList(string queryJson, Pagination pagination);
    }
}
