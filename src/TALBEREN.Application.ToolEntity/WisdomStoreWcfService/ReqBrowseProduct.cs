using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 浏览记录查询
    /// </summary>
    public partial class ReqBrowseProduct
    {
        /// <summary>
        /// 类别：1 微金，2 足金
        /// </summary>
        public int? Category { get; set; }

        /// <summary>
        /// 访客ID
        /// </summary>
        public string VisitorId { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// 日期范围：1 今天，2 近一周，3 近一月，4 近半年，5 近一年
        /// </summary>
        public int? DateType { get; set; }

        /// <summary>
        /// 导出类型：1 客户统计，2 品类分析，3 单品分析
        /// </summary>
        public int? ShowType { get; set; }

        /// <summary>
        /// 门店客户ID（取自登录信息）
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 分页参数
        /// </summary>
        public Pagination Pagination { get; set; }
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
    }
}
