/*
 * Serves the activity service with style lists. GetStyleMains loads every style that is enabled
 * and not deleted, ordered by SortCode. GetStyleList filters that list in memory by category and
 * maps it to CustomActivityStyleModel. GetStyleDetails returns every detail row with no filter.
 */
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式：活动服务的可用样式与样式明细
    /// </summary>
    public partial class StoreSpecialStyleMainBLL
    {
        /// <summary>
        /// 可用样式
        /// </summary>
        /// <param name="queryJson">categoryId（分类数组）</param>
        public IEnumerable<CustomActivityStyleModel> GetStyleList(string queryJson)
        {
            // When List returns null for categoryId, every style is kept.
            List<string> categories = QueryJson.Parse(queryJson).List("categoryId");
            // A null CategoryId is treated as 0, and the test compares strings, e.g. categories
            // ["0","3"] keep styles with CategoryId null, 0 or 3.
            return GetStyleMains().Where(t => categories == null || categories.Contains((t.CategoryId ?? 0).ToString())).Select(t =>
            {
                var model = new CustomActivityStyleModel();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 全部有效样式
        /// </summary>
        public IEnumerable<SpecialStyleMainEntity> GetStyleMains()
        {
            // Rows with EnabledMark 0 or DeleteMark 1 are excluded.
            return WisdomStoreRepository.Open().FindList<SpecialStyleMainEntity>(t => t.EnabledMark != 0 && t.DeleteMark != 1).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 全部样式明细
        /// </summary>
        public IEnumerable<SpecialStyleDetailsEntity> GetStyleDetails()
        {
            // No filter is applied, so deleted or disabled details are also returned.
            return WisdomStoreRepository.Open().FindList<SpecialStyleDetailsEntity>();
        }
    }
}
