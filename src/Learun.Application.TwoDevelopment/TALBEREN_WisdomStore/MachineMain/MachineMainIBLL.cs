using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店设备
    /// </summary>
    public interface MachineMainIBLL
    {
        /// <summary>
        /// 按条件获取设备
        /// </summary>
        IEnumerable<MachineMainEntity> GetEntitysByField(Expression<Func<MachineMainEntity, bool>> condition);

        /// <summary>
        /// 获取设备列表
        /// </summary>
        /// <param name="queryJson">查询参数：MachineId、MachineCode、MachineEnCode（设备码）、EnCode、StoreCustomerId、EnabledMark、CheckMark</param>
        IEnumerable<MachineMainEntity> GetList(string queryJson);

        /// <summary>
        /// 获取设备
        /// </summary>
        /// <param name="keyValue">设备ID</param>
        MachineMainEntity GetEntity(string keyValue);

        /// <summary>
        /// 设备自检：置为在线并记录自检时间
        /// </summary>
        void MachineSelfCheck(MachineMainEntity entity);

        /// <summary>
        /// 分页获取设备信息
        /// </summary>
        /// <param name="queryJson">查询参数：MachineIds（逗号分隔）</param>
        IEnumerable<ResMachineMain> GetResMachineMain(Pagination pagination, string queryJson);
    }
}
