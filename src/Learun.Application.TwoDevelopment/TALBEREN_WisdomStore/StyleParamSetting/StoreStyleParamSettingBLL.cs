/*
 * Resolves the style parameters and the special-topic display info for an activity. GetStyleParam
 * finds the activity's StyleMainId, looking first in custom specials and then in specials, and
 * passes it to GetStyleParamByStyleMainId. GetSpecialParam checks that the special belongs to the
 * customer, then combines the first style detail row, the special itself and a background colour
 * into one SpecialStyleMainInfo. Each method opens its own repository.
 */
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动通用样式参数
    /// </summary>
    public class StoreStyleParamSettingBLL
    {
        /// <summary>
        /// 活动所用样式的参数（自建活动或专题）
        /// </summary>
        /// <param name="queryJson">specialMainId</param>
        public IEnumerable<ResCommonStyleParam> GetStyleParam(string queryJson)
        {
            string specialMainId = QueryJson.Parse(queryJson).Text("specialMainId");
            var db = WisdomStoreRepository.Open();
            // The custom special is tried first. If it is not found or has no StyleMainId, the
            // SpecialMainEntity with the same id is used.
            string styleMainId = specialMainId.IsEmpty() ? null
                : db.FindEntity<CustomSpecialMainEntity>(specialMainId)?.StyleMainId ?? db.FindEntity<SpecialMainEntity>(specialMainId)?.StyleMainId;
            // When no style can be resolved, the result is an empty list rather than null.
            return styleMainId == null ? new List<ResCommonStyleParam>() : GetStyleParamByStyleMainId(styleMainId);
        }

        /// <summary>
        /// 样式的参数
        /// </summary>
        public IEnumerable<ResCommonStyleParam> GetStyleParamByStyleMainId(string styleMainId)
        {
            // Rows are sorted by SortCode and copied one by one into new ResCommonStyleParam
            // objects. ToList runs the query before the method returns.
            return WisdomStoreRepository.Open().FindList<StyleParamSettingEntity>(t => t.StyleMainId == styleMainId).OrderBy(t => t.SortCode).Select(t =>
            {
                var model = new ResCommonStyleParam();
                t.Mapper(ref model);
                return model;
            }).ToList();
        }

        /// <summary>
        /// 专题的标题、分享与样式
        /// </summary>
        /// <param name="queryJson">customerId、activeDataId（专题ID）</param>
        public SpecialStyleMainInfo GetSpecialParam(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            var db = WisdomStoreRepository.Open();
            // "-" is used as the key when activeDataId is absent, instead of passing null to
            // FindEntity.
            var special = db.FindEntity<SpecialMainEntity>(query.Text("activeDataId") ?? "-");
            var info = new SpecialStyleMainInfo();
            // The customer check applies only when customerId is given. A missing special or a
            // different owner both return an empty info object, not null.
            if (special == null || (query.Text("customerId") != null && special.CustomerId != query.Text("customerId")))
            {
                return info;
            }
            // Only the first detail row for the style is used.
            var detail = db.FindList<SpecialStyleDetailsEntity>(t => t.StyleMainId == special.StyleMainId).FirstOrDefault();
            // The detail is mapped before the special, and this order matters for any field that
            // both of them carry.
            detail.Mapper(ref info);
            special.Mapper(ref info);
            // This is set after both mappings, so it replaces whatever they wrote. The detail's
            // colour wins, and the style main entity's colour is used only when the detail is
            // missing or has no colour.
            info.BackgroundColor = detail?.BackgroundColor ?? db.FindEntity<SpecialStyleMainEntity>(special.StyleMainId ?? "-")?.BackgroundColor;
            return info;
        }
    }
}
