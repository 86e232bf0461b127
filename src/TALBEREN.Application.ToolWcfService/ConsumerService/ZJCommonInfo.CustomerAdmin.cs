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
    /// CustomerAdmin 用到的部分：基础金价（第一版在 Application/ZJDateInfo.cs 经 ERP 取得，该文件尚在构建之外；
    /// 它加入构建时删去本部分）。客户角色在 AccountService/ZJCommonInfo.Account.cs。
    /// </summary>
    public partial class ZJCommonInfo
    {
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
