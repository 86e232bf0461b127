using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 公共广告详情
    /// </summary>
    public class ResCommonAPPADModel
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
