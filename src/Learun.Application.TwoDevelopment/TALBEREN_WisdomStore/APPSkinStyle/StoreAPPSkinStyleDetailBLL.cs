/*
 * Works out which mini-program style a store uses and builds that style's parameter list.
 * GetAPPSkinStyleItem calls GetAPPSkinStyleToC. For a non-system skin, that method asks
 * CurrentStyleId for the style picked in the store's skin, and otherwise falls back to the first
 * enabled style. The style's detail rows are then filled with the store's saved values.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序样式参数
    /// </summary>
    public partial class StoreAPPSkinStyleDetailBLL
    {
        /// <summary>
        /// Each call creates a new repository on the WisdomStore connection, so the queries below
        /// do not share one instance.
        /// </summary>
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 门店使用的样式：门店皮肤的样式配色模块所指的样式；系统皮肤或未设置时取第一个有效样式
        /// </summary>
        /// <param name="customerId">门店客户ID</param>
        /// <param name="systemMark">门店皮肤是否系统皮肤（1 是）</param>
        public APPSkinStyleEntity GetAPPSkinStyleToC(string customerId, int? systemMark)
        {
            var styles = new StoreAPPSkinStyleBLL().GetList(new { EnabledMark = 1 }.ToJson()).ToList();
            string styleId = systemMark == 1 ? null : CurrentStyleId(customerId);
            // A missing or unmatched style ID falls back to the first enabled style. The result is
            // null only when no style is enabled.
            return styles.FirstOrDefault(t => t.StyleId == styleId) ?? styles.FirstOrDefault();
        }

        /// <summary>
        /// 门店使用的样式的参数，带门店设置的值（系统皮肤不带门店的值）
        /// </summary>
        public List<APPSkinStyleItem> GetAPPSkinStyleItem(string customerId, int? systemMark)
        {
            var style = GetAPPSkinStyleToC(customerId, systemMark);
            if (style == null)
                return new List<APPSkinStyleItem>();
            // System skins skip the store's settings, so every ParamValue below comes out null.
            var settings = systemMark == 1 ? new List<SkinParamSettingEntity>() : BaseRepository()
                .FindList<SkinParamSettingEntity>(t => t.CustomerId == customerId && t.StyleId == style.StyleId && t.DeleteMark != 1).ToList();
            return BaseRepository().FindList<APPSkinStyleDetailEntity>(t => t.StyleId == style.StyleId && t.DeleteMark != 1)
                .OrderBy(t => t.SortCode)
                .Select(t =>
                {
                    var item = new APPSkinStyleItem();
                    t.Mapper(ref item);
                    // This overwrites whatever Mapper copied. The setting with the latest
                    // CreateDate wins, so of two rows for the same key the later one is kept, and
                    // a key with no setting gets null.
                    item.ParamValue = settings.Where(s => s.ParamKey == t.ParamKey).OrderByDescending(s => s.CreateDate).Select(s => s.ParamValue).FirstOrDefault();
                    return item;
                }).ToList();
        }

        private string CurrentStyleId(string customerId)
        {
            // Takes the first skin link that lists the customer either as the store or as the
            // customer.
            var link = BaseRepository().FindList<CommonAPPSkinLinkEntity>(t => (t.StoreCustomerId == customerId || t.CustomerId == customerId) && t.EnabledMark != 0 && t.DeleteMark != 1).FirstOrDefault();
            if (link == null)
                return null;
            // The skin's detail in the style scene holds the style ID in SkinValue. The result is
            // null when that detail is missing.
            return BaseRepository().FindList<CommonAPPSkinDetailEntity>(t => t.APPSkinId == link.APPSkinId && t.ScenesId == CommonAPPSkinDetailBLL.StyleScenesId && t.DeleteMark != 1)
                .Select(t => t.SkinValue).FirstOrDefault();
        }
    }
}
