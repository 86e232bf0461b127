using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 创意活动模板详情
    /// </summary>
    public class ResSpecialStaticDetailModel
    {
        /// <summary>
        /// 详情ID
        /// </summary>
        public string SpecialStaticDetailId { get; set; }

        /// <summary>
        /// 模板ID
        /// </summary>
        public string SpecialStaticMainId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int DataCategoryId { get; set; }

        /// <summary>
        /// 数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Picture { get; set; }

        /// <summary>
        /// 搜索键
        /// </summary>
        public string SearchKey { get; set; }

        /// <summary>
        /// 搜索条件
        /// </summary>
        public string SearchParam { get; set; }

        /// <summary>
        /// 主石标记
        /// </summary>
        public int? MainStoneMark { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 热区位置
        /// </summary>
        public PositionBean PositionBean { get; set; }

        /// <summary>
        /// 功能模块
        /// </summary>
        public StoreFunctionalModule FunctionalModule { get; set; }
    }
}
