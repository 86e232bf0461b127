// Stand-in for Senparc.CO2NET.RegisterServices (Senparc's WeChat SDK base library): RegisterService.
namespace Senparc.CO2NET.RegisterServices
{
    /// <summary>
    /// 注册服务
    /// </summary>
    public class RegisterService : IRegisterService
    {
        /// <summary>
        /// 全局设置
        /// </summary>
        public SenparcSetting SenparcSetting { get; private set; }

        private RegisterService(SenparcSetting senparcSetting)
        {
            SenparcSetting = senparcSetting;
        }

        /// <summary>
        /// 开始注册
        /// </summary>
        /// <param name="senparcSetting">全局设置</param>
        public static RegisterService Start(SenparcSetting senparcSetting)
        {
            return new RegisterService(senparcSetting);
        }
    }
}
