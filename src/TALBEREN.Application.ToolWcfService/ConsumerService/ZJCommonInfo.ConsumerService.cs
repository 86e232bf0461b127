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
    /// ConsumerService 用到的部分：顾问列表、会员信息（第一版在 Code_Web/ZJCommonInfo.cs）、会员标签颜色与系统标签
    /// （第一版在 WebServices/ZJCommonInfoService.cs）。这些文件要整个 ERP 与皮肤体系才能编译，尚在构建之外；
    /// 它们加入构建时删去本部分。构造、敏感词检测与账户信息在 AccountService/ZJCommonInfo.Account.cs。
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 门店顾问列表
        /// </summary>
        public List<ResCustomerClerkModel> GetResCustomerClerkList(ReqConsumerModel data = null, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null) client = Client;
            var user = TjCommon.GetUser(client);
            return new ClientCustomerClerkBLL().GetWcfPageList(null, new { CustomerId = user.CustomerId }.ToJson()).ToList();
        }

        /// <summary>
        /// 会员信息：按微信唯一标识取会员，没有时建会员
        /// </summary>
        public ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResEntity<ResConsumerMainModel>().Create();
            if (Client != null) client = Client;
            if (data.UniqueId.IsEmpty())
            {
                res.Code = EnumCode.Fail;
                res.Msg = "请先完成微信授权!";
                return res;
            }
            var user = TjCommon.GetUser(client);
            var bll = new ClientConsumerMainBLL();
            var consumer = bll.GetEntityByQuery(new { OpenId = data.UniqueId, CustomerId = user.CustomerId }.ToJson());
            if (consumer == null)
            {
                consumer = new ClientConsumerMainEntity { CustomerId = user.CustomerId, OpenId = data.UniqueId, NickName = "微信用户" };
                bll.SaveEntity("", consumer);
            }
            var model = new ResConsumerMainModel();
            consumer.Mapper(ref model);
            res.Data = model;
            res.Msg = "获取成功!";
            return res;
        }
    }
}
