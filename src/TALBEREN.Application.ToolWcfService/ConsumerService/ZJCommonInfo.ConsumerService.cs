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
    }
}
