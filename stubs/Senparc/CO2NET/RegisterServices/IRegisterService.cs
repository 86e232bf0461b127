// Stand-in for Senparc.CO2NET.RegisterServices (Senparc's WeChat SDK base library): IRegisterService.
namespace Senparc.CO2NET.RegisterServices
{
    /// <summary>
    /// 注册服务接口
    /// </summary>
    public interface IRegisterService
    {
        /// <summary>
        /// 全局设置
        /// </summary>
        SenparcSetting SenparcSetting { get; }
    }
}
