using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 保存公共广告
    /// </summary>
    public class ReqCommonAPPADModel
    {
        /// <summary>
        /// 广告
        /// </summary>
        public ResCommonAPPAD ResCommonAPPAD { get; set; }

        /// <summary>
        /// 资讯内容
        /// </summary>
        public ResActivityContentMain ResActivityContentMain { get; set; }
    }
}
