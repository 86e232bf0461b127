using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// ConsumerService 用到的部分：会员标签颜色与系统标签
    /// （第一版在 WebServices/ZJCommonInfoService.cs）；顾问列表、会员信息已由 Code_Web/ZJCommonInfo.cs 给出。这些文件要整个 ERP 与皮肤体系才能编译，尚在构建之外；
    /// 它们加入构建时删去本部分。构造、敏感词检测与账户信息在 AccountService/ZJCommonInfo.Account.cs。
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 门店会员标签及颜色
        /// </summary>
        public List<NormalTag> GetConsumerTagColorList(ReqConsumerModel data = null, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null) client = Client;
            var user = TjCommon.GetUser(client);
            var names = new ConsumerTagMainBLL().GetList(new { customerId = user.CustomerId, systemMark = 0 }.ToJson()).Select(t => t.TagMainName).ToList();
            return ConvertMethod.GetConsumerTagColorList(names);
        }

        /// <summary>
        /// 系统会员标签
        /// </summary>
        public List<ConsumerTagMainEntity> GetSysConsumerTagList()
        {
            return new ConsumerTagMainBLL().GetList(new { systemMark = 1 }.ToJson()).ToList();
        }
    }
}
