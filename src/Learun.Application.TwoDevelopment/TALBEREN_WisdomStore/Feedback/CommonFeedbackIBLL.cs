using Learun.Util;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户反馈
    /// </summary>
    public interface CommonFeedbackIBLL
    {
        /// <summary>
        /// 反馈记录（带最新回复）
        /// </summary>
        IEnumerable<ResFeedbackModel> GetFeedbackModels(string queryJson, Pagination pagination);
    }
}
