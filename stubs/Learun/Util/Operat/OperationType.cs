// Stand-in for Learun.Util.Operat (Learun framework): OperationType, the kinds of logged operation.
using System.ComponentModel;

namespace Learun.Util.Operat
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// 登录
        /// </summary>
        [Description("登录")]
        Login = 1,
        /// <summary>
        /// 访问
        /// </summary>
        [Description("访问")]
        Visit = 3,
        /// <summary>
        /// 修改
        /// </summary>
        [Description("修改")]
        Update = 7,
        /// <summary>
        /// 异常
        /// </summary>
        [Description("异常")]
        Exception = 9,
        /// <summary>
        /// 新增
        /// </summary>
        [Description("新增")]
        Add = 11,
        /// <summary>
        /// 创建
        /// </summary>
        [Description("创建")]
        CreateAction = 12,
        /// <summary>
        /// 查询
        /// </summary>
        [Description("查询")]
        Query = 13,
        /// <summary>
        /// 搜索
        /// </summary>
        [Description("搜索")]
        Search = 14,
        /// <summary>
        /// 编辑
        /// </summary>
        [Description("编辑")]
        Modify = 15,
        /// <summary>
        /// 更新
        /// </summary>
        [Description("更新")]
        UpDate = 16,
        /// <summary>
        /// 接口服务
        /// </summary>
        [Description("接口服务")]
        WebService = 17,
        /// <summary>
        /// 设备注册
        /// </summary>
        [Description("设备注册")]
        RegisterMachineMain = 21,
        /// <summary>
        /// 设备信息修改
        /// </summary>
        [Description("设备信息修改")]
        UpdateMachineMain = 22,
        /// <summary>
        /// 设备自检
        /// </summary>
        [Description("设备自检")]
        IotSelfCheck = 23,
    }
}
