using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// CustomerAdmin 用到的部分：客户角色、基础金价。第一版的这些成员在 TALBEREN.Application.ToolWcfService/ZJCommonInfo.cs
    /// 与 ZJDateInfo.cs，尚在构建之外；它们加入构建时删去本部分。
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 获取个人商家角色（功能开关）：没有设置时为 1
        /// </summary>
        public ResValueEntity<int> GetCustomerRoleMark(ReqCustomerRole data, RequestHead<ClientEntity> Client = null)
        {
            ResValueEntity<int> resData = new ResValueEntity<int>().Create();
            if (Client != null) client = Client;
            ClientEntity clientInfo = TjCommon.GetUser(client);
            if (data.ChannelId.IsEmpty() || clientInfo == null || clientInfo.CustomerId.IsEmpty())
            {
                resData.Code = EnumCode.Fail;
                resData.Msg = "参数异常，请确认数据无误";
                return resData;
            }
            var role = new CustomerRoleBLL().GetResCustomerRoles(new { CustomerId = clientInfo.CustomerId, ChannelId = data.ChannelId }.ToJson()).FirstOrDefault();
            resData.Data = data.ChannelId == "IsCustomActive" && role == null ? 0 : role?.StatusMark ?? 1;
            resData.Msg = "获取成功！";
            return resData;
        }

        /// <summary>
        /// 基础金价
        /// </summary>
        public ResListEntity<List<ResGetGoldPrice>> GetBaseGoldPrice(WcfBaseEntity data = null, RequestHead<ClientEntity> Client = null)
        {
            var res = new ResListEntity<List<ResGetGoldPrice>>().Create();
            if (Client != null) client = Client;
            res.Data = new GoldPriceBLL().GetNewestList().Select(t => new ResGetGoldPrice
            {
                GoldName = t.GoldName,
                Title = t.Title,
                Price = t.Price,
                SortCode = t.SortCode,
                DateTime = t.CreateDate
            }).ToList();
            res.RecordCount = res.Data.Count;
            return res;
        }
    }
}
