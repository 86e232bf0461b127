using TALBEREN.Application.ToolEntity;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 账号服务间接调用的数据（暂代：首次提交 ZJDataInfoV2.cs 中的构造函数，待该文件加入编译后删去本文件）
    /// </summary>
    public partial class ZJDataInfoV2
    {
        RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJDataInfoV2(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                this.client = Client;
            }
        }
    }
}
