using Learun.Application.TwoDevelopment.TALBEREN_WeChatManager;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using zbs_Client_References.IZhaoJinCommonServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 账号服务调用的公共数据（暂代：首次提交中 ZJCommonInfo 各部分里的同名成员，待这些部分加入编译后删去本文件）
    /// </summary>
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// 敏感词检测
        /// </summary>
        public ResValueEntity<bool> IsContains(ReqContains data, RequestHead<ClientEntity> Client = null)
        {
            var returnVal = new ResValueEntity<bool>().Create();
            if (Client != null)
                client = Client;
            returnVal.Data = false;
            if (data.Context.IsEmpty())
            {
                returnVal.Data = true;
                return returnVal;
            }
            if (!ZBS.Aliyun.AliyunApi.IsContains(data.Context))
            {
                returnVal.Code = EnumCode.失败;
                returnVal.Msg = "您提交的内容包含敏感词，请修改后重新提交";
            }
            else
            {
                returnVal.Data = true;
            }
            return returnVal;
        }
    }
}
