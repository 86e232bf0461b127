/*
 * Provides mini-program skin styles. GetList filters undeleted styles from the query JSON and
 * sorts them by SortCode. GetAPPSkinStyleModels reads the style a skin currently uses from that
 * skin's detail rows. It then maps every enabled style to a response model, with DefaultMark true
 * only for the current style.
 */
using Learun.DataBase.Repository;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序样式
    /// </summary>
    public partial class StoreAPPSkinStyleBLL
    {
        private IRepository BaseRepository()
        {
            return new RepositoryFactory().BaseRepository(WisdomStoreDb.ConnName);
        }

        /// <summary>
        /// 获取样式
        /// </summary>
        /// <param name="queryJson">EnabledMark、StyleId</param>
        public IEnumerable<APPSkinStyleEntity> GetList(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            // Rows with DeleteMark 1 are always left out, on top of any EnabledMark and StyleId
            // filters from the query.
            var expression = QueryJson.Where<APPSkinStyleEntity>(query, "EnabledMark", "StyleId").And(t => t.DeleteMark != 1);
            return BaseRepository().FindList(expression).OrderBy(t => t.SortCode).ToList();
        }

        /// <summary>
        /// 获取有效的样式列表，标出皮肤当前使用的样式
        /// </summary>
        /// <param name="queryJson">APPSkinId</param>
        public IEnumerable<ResAPPSkinStyleList> GetAPPSkinStyleModels(string queryJson)
        {
            var query = QueryJson.Parse(queryJson);
            string skinId = query.Value("APPSkinId");
            // With no skin id there is no current style, so every DefaultMark is false. Otherwise
            // the first undeleted detail in the style scene supplies the current style id.
            string current = skinId.IsEmpty() ? null : BaseRepository()
                .FindList<CommonAPPSkinDetailEntity>(t => t.APPSkinId == skinId && t.ScenesId == CommonAPPSkinDetailBLL.StyleScenesId && t.DeleteMark != 1)
                .Select(t => t.SkinValue).FirstOrDefault();
            // Only enabled styles are listed, whatever other keys the caller's queryJson holds.
            return GetList(new { EnabledMark = 1 }.ToJson()).Select(t =>
            {
                var res = new ResAPPSkinStyleList();
                t.Mapper(ref res);
                // The null check stops a style with a null StyleId from being marked when the skin
                // has no current style.
                res.DefaultMark = current != null && current == t.StyleId;
                return res;
            }).ToList();
        }
    }
}
