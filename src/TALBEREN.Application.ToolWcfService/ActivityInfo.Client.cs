using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 活动信息（客户服务所用部分；抄自第一次提交的 ToolWcfService/ActivityInfo.cs，该文件尚未编入）
    /// </summary>
    public partial class ActivityInfo
    {
        private RequestHead<ClientEntity> client;

        /// <summary>
        /// 初始化
        /// </summary>
        public ActivityInfo(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
        }

        public List<ChannelDetailsExpandEntity> GetChannelDetailsExpan(string customerId, string specialMainId)
        {
            return new StoreChannelDetailsExpandBLL().GetList(new { CustomerId = customerId, SpecialMainId = specialMainId }.ToJson()).ToList();
        }
    }
}
