using TALBEREN.Application.ToolEntity;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 智家数据接口V2（客户服务所用部分：构造；第一次提交中另见 TALBEREN.Application.ToolWcfService/ZJDataInfoV2.cs）
    /// </summary>
    public partial class ZJDataInfoV2
    {
        private RequestHead<ClientEntity> client;

        /// <summary>初始化</summary>
        /// <param name="Client">用户身份认证信息</param>
        public ZJDataInfoV2(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
                client = Client;
        }
    }
}
