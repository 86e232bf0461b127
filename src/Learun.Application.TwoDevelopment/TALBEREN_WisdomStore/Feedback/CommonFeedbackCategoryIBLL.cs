using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 反馈分类
    /// </summary>
    public interface CommonFeedbackCategoryIBLL
    {
        /// <summary>
        /// 反馈分类列表
        /// </summary>
        IEnumerable<FeedbackCategoryEntity> GetList(string queryJson);
    }
}
