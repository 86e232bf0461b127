/*
 * Static helpers that turn price-mechanism ids into integer flags and fee text, and that build
 * category, shipping-address, consumer-tag, coupon, prize, feedback-category and express-tracking
 * view models from entities or service results. The fee-text methods call GetPriceMechanismMark
 * and getFeeUnit to choose the unit, and the coupon converters call ToTagModel, which queries
 * business-logic classes and a customer-role check to turn id lists into display names. The only
 * shared state is the static BaseTagColorList: GetBaseColorList fills it, and
 * GetConsumerTagColorList reads it, filling it first when it is empty. Many converters copy
 * matching properties with CommonMethod.Mapper and then set the derived fields.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ApiResultData = TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ApiResultData;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Extension and plain static methods with no instance state; everything except
    /// BaseTagColorList depends only on its arguments and on the services it calls.
    /// </summary>
    public static class ConvertMethod
    {

        #region 商品数据相关


        /// <summary>
        /// 获取标价机制标识
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetPriceMechanismMark(this string PriceMechanismId)
        {

            #region 标价机制不为空=====1为不为空

            // Exact, case-sensitive string comparisons against EnumPriceMechanism constants,
            // checked in order; nine ids give 1, and anything else, including null, falls through
            // to 0. GetFeeStr uses this flag to force the per-piece unit.
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismTL == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismIP == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismYS == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismZSXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismBJXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismTJDZ == PriceMechanismId)
                return 1;
            #endregion

            // Any id not in the nine checks above, including null or an empty string, gives 0.
            return 0;
        }

        /// <summary>
        /// 获取工费类型
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetPriceMechanismType(string PriceMechanismId)
        {
            #region 标价机制不为空=====1为不为空

            // Each known mechanism id maps to a fixed integer code, and the first matching
            // comparison wins. Some ids share a code: both AUPriceMechanism and
            // PriceMechanismPT950 give 1, and PriceMechanismUnit and PriceMechanismJC both give 8.
            if (EnumPriceMechanism.AUPriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId)
            {
                return 2;
            }
            if (EnumPriceMechanism.AU750PriceMechanism == PriceMechanismId)
            {
                return 3;
            }
            if (EnumPriceMechanism.PriceMechanism3D == PriceMechanismId)
                return 4;
            if (EnumPriceMechanism.PriceMechanism5G == PriceMechanismId)
                return 5;
            if (EnumPriceMechanism.PriceMechanismGF == PriceMechanismId)
                return 6;
            if (EnumPriceMechanism.PriceMechanismJT == PriceMechanismId)
                return 7;
            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId)
                return 8;
            if (EnumPriceMechanism.PriceMechanismTL == PriceMechanismId)
                return 9;
            if (EnumPriceMechanism.PriceMechanismJC == PriceMechanismId)
                return 8;
            if (EnumPriceMechanism.PriceMechanismIP == PriceMechanismId)
                return 11;
            if (EnumPriceMechanism.PriceMechanismYS == PriceMechanismId)
                return 12;
            if (EnumPriceMechanism.PriceMechanismJTJJ == PriceMechanismId)
                return 13;
            if (EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
                return 14;
            if (EnumPriceMechanism.PriceMechanism5D == PriceMechanismId)
                return 15;
            if (EnumPriceMechanism.PriceMechanismPT950 == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismPT950B == PriceMechanismId)
                return 17;
            if (EnumPriceMechanism.PriceMechanismJXY == PriceMechanismId)
                return 18;
            if (EnumPriceMechanism.PriceMechanismCPSC == PriceMechanismId)
                return 19;
            #endregion

            // Unknown or null ids default to 1, the same code AUPriceMechanism gets, so callers
            // cannot tell an unmatched id apart from that mechanism.
            return 1;
        }

        /// <summary>
        /// 获取无库存标识
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetNoStockMark(this string PriceMechanismId)
        {
            #region 标价机制不为空=====1为不为空

            // Like GetPriceMechanismMark, but the set also includes PriceMechanismJT and
            // PriceMechanismJC; matching is exact and case-sensitive.
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanismJT == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismTL == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismJC == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismIP == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismYS == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismZSXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismBJXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismTJDZ == PriceMechanismId)
                return 1;
            #endregion

            // Any id outside the eleven listed gives 0.
            return 0;
        }

        /// <summary>
        /// 规格标识（1可配置规格 2列表显示规格）
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetStyleMark(string PriceMechanismId)
        {

            #region 标价机制不为空=====1为不为空

            // Ids map to 1 or 2 as described in the summary; the comparisons are exact, so a
            // differently-cased id misses every branch and lands on the default.
            if (EnumPriceMechanism.AUPriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.ZHPriceMechanism == PriceMechanismId)
            {
                return 2;
            }
            if (EnumPriceMechanism.AU750PriceMechanism == PriceMechanismId)
            {
                return 1;
            }
            if (EnumPriceMechanism.PriceMechanism3D == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanism5G == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismGF == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismJT == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismUnit == PriceMechanismId)
                return 2;
            if (EnumPriceMechanism.PriceMechanismTL == PriceMechanismId)
                return 2;
            if (EnumPriceMechanism.PriceMechanismJC == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismIP == PriceMechanismId)
                return 2;
            if (EnumPriceMechanism.PriceMechanismYS == PriceMechanismId)
                return 2;
            if (EnumPriceMechanism.PriceMechanismJTJJ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismLZ == PriceMechanismId)
                return 2;
            if (EnumPriceMechanism.PriceMechanism5D == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismPT950 == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismPT950B == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismZSXQ == PriceMechanismId)
                return 2;
            if (EnumPriceMechanism.PriceMechanismHJXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismBJXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismTJDZ == PriceMechanismId)
                return 2;
            #endregion
            // Unmatched ids, including null, default to 1, the configurable-style value.
            return 1;
        }


        /// <summary>
        /// 又是主石配件的商品特殊处理
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static int GetMainStoneMark(this string PriceMechanismId)
        {
            // The input is upper-cased before comparing, unlike the methods above; a null id stays
            // null through ?. and matches nothing, so it returns 0.
            PriceMechanismId = PriceMechanismId?.ToUpper();
            if (EnumPriceMechanism.PriceMechanismZSXQ == PriceMechanismId)
                return 1;
            if (EnumPriceMechanism.PriceMechanismTJDZ == PriceMechanismId)
                return 1;
            return 0;
        }
        /// <summary>
        /// Returns 1 for the PriceMechanismTJDZ mechanism whatever SpecialMark is, otherwise 1 only
        /// when SpecialMark is exactly 1; a null SpecialMark gives 0.
        /// </summary>
        public static int GetSpecialMark(this string PriceMechanismId, int? SpecialMark = null)
        {
            // Upper-casing makes the TJDZ comparison tolerant of input case; a null id is left as
            // null and falls through to the SpecialMark check.
            PriceMechanismId = PriceMechanismId?.ToUpper();
            if (EnumPriceMechanism.PriceMechanismTJDZ == PriceMechanismId)
                return 1;
            if (SpecialMark == 1)
            {
                return 1;
            }
            return 0;
        }


        /// <summary>
        /// 获取工费（只返回文本）
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static string GetFeeStr(string PriceMechanismId, double Fee, int PlusMark, int TitleMark = 1, int FeeType = 1)
        {
            // The label depends on PlusMark: 2 gives the wholesale-fee label, any other value
            // gives the base-fee label, and TitleMark 0 then drops the label entirely.
            string text = "批发工费：";
            if (PlusMark != 2)
            {
                text = "基础工费：";
            }
            if (TitleMark == 0)
            {
                text = "";
            }
            string str = "";

            // Mechanisms flagged by GetPriceMechanismMark always use the per-piece unit, whatever
            // FeeType is; the rest use the unit chosen by FeeType. For example, Fee 12.5, PlusMark
            // 2, TitleMark 1 and FeeType 1 on an unflagged id give "批发工费：12.5元/g".
            if (GetPriceMechanismMark(PriceMechanismId) == 1)
            {
                str = $"{text}{Fee}";
                // The fee is masked with *** only when PlusMark is not 2 and a title is shown;
                // with TitleMark 0 the raw number is kept. For example, PlusMark 1 and TitleMark 1
                // give "基础工费：***元/件".
                if (PlusMark != 2 && TitleMark == 1)
                {
                    str = text + "***";
                }
                str += getFeeUnit(2);
            }
            else
            {
                str = $"{text}{Fee}";
                if (PlusMark != 2 && TitleMark == 1)
                {
                    str = text + "***";
                }
                str += getFeeUnit(FeeType);
            }

            // This final check blanks the text for seven mechanisms. Several of them are also
            // flagged by GetPriceMechanismMark, so in that branch only PriceMechanismZSXQ,
            // PriceMechanismBJXQ and PriceMechanismTJDZ return non-empty per-piece text.
            if (PriceMechanismId == EnumPriceMechanism.ZHPriceMechanism || PriceMechanismId == EnumPriceMechanism.PriceMechanismJC || 
                PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit || PriceMechanismId == EnumPriceMechanism.PriceMechanismYS
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismIP || PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismTL)
            {
                str = "";
            }
            return str;
        }
        /// <summary>
        /// 获取附加工费（只返回文本）
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static string GetAddFeeStr(string PriceMechanismId, double AddFee, int PlusMark, int TitleMark = 1, int AddFeeType = 1)
        {
            // The label ignores PlusMark; only TitleMark 0 removes it. PlusMark matters only for
            // masking below.
            string text = "附加费：";
            if (TitleMark == 0)
            {
                text = "";
            }
            string str = "";

            // These four mechanisms always use the per-piece unit. ZH, JC and TL are blanked again
            // at the end, so PriceMechanismJT is the only one that returns per-piece add-fee text.
            if (PriceMechanismId == EnumPriceMechanism.ZHPriceMechanism || PriceMechanismId == EnumPriceMechanism.PriceMechanismJC || PriceMechanismId == EnumPriceMechanism.PriceMechanismJT || PriceMechanismId == EnumPriceMechanism.PriceMechanismTL)
            {
                str = $"{text}{AddFee}";
                if (PlusMark != 2 && TitleMark == 1)
                {
                    str = text + "***";
                }
                str += getFeeUnit(2);
            }
            else
            {
                str = $"{text}{AddFee}";
                if (PlusMark != 2 && TitleMark == 1)
                {
                    // The masked form in this branch has a space before ***, unlike the branch
                    // above, so the two outputs differ by that space.
                    str = text + " ***";
                }
                str += getFeeUnit(AddFeeType);
            }

            // Same blanking list as GetFeeStr, so both fee texts are empty for these seven
            // mechanisms.
            if (PriceMechanismId == EnumPriceMechanism.ZHPriceMechanism || PriceMechanismId == EnumPriceMechanism.PriceMechanismJC ||
                PriceMechanismId == EnumPriceMechanism.PriceMechanismUnit || PriceMechanismId == EnumPriceMechanism.PriceMechanismYS
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismIP
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismLZ
                || PriceMechanismId == EnumPriceMechanism.PriceMechanismTL
                )
            {
                str = "";
            }
            return str;

        }

        /// <summary>
        /// 普通金料类
        /// </summary>
        /// <param name="type">1表示克 2表示件</param>
        /// <returns></returns>
        public static string getFeeUnit(int type)
        {
            // Only 2 means per piece; every other value, including 0 and negatives, falls to per
            // gram.
            switch (type)
            {
                case 2:
                    return "元/件";
                default:
                    return "元/g";
            }
        }


        /// <summary>
        /// 获取工费明细（只返回文本）
        /// </summary>
        /// <param name="PriceMechanismId"></param>
        /// <returns></returns>
        public static string GetGoodsStr(string PriceMechanismId, double GoldsPrice, double WorkFee, double CertFee, int CertType, double AccessoriesPrice, double StonePrice = 0, double MStonePrice = 0, double FStonePrice = 0)
        {


            // Parts are appended in a fixed order, each followed by one space, so a non-empty
            // result always ends with a trailing space.
            StringBuilder Str = new StringBuilder();
            // The early return checks only gold, work fee and cert fee. If all three are zero the
            // result is empty even when the stone or accessory prices are non-zero.
            if (GoldsPrice == 0 && WorkFee == 0 && CertFee == 0)
            {
                return "";
            }
            // Gold, work and accessory parts are shown for any non-zero value, negatives included,
            // while the stone parts below need a positive value.
            if (GoldsPrice != 0)
            {
                Str.Append("金料：￥" + GoldsPrice.ToString() + " ");
            }
            if (WorkFee != 0)
            {
                Str.Append("工费：￥" + WorkFee.ToString() + " ");
            }

            if (MStonePrice > 0)
            {
                Str.Append("主石费￥" + MStonePrice.ToString() + " ");
            }

            if (FStonePrice > 0)
            {
                Str.Append("副石费￥" + FStonePrice.ToString() + " ");
            }

            if (AccessoriesPrice != 0)
            {
                Str.Append("件工费：￥" + AccessoriesPrice.ToString() + " ");
            }
            // CertType 1 labels the fee as a tag fee and 2 as a certificate fee; any other type
            // drops it. For example, GoldsPrice 100, WorkFee 0, CertFee 5 and CertType 2 give
            // "金料：￥100 证书费：￥5 ".
            if (CertFee != 0 && CertType == 1)
            {
                Str.Append("挂签费：￥" + CertFee.ToString() + " ");
            }
            else if (CertFee != 0 && CertType == 2)
            {
                Str.Append("证书费：￥" + CertFee.ToString() + " ");
            }

            return Str.ToString();

        }

        #endregion
        #region 转换产品类别

        /// <summary>
        /// Copies every source category into a new object and gives it an image URL under a fixed
        /// version folder; Sort is not renumbered here, and the source items are left untouched.
        /// </summary>
        public static void GetTempCategoryData(List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData> sourceCategoryDatas, out List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData> resWinCategories)
        {
            var verFile = "v20220409";
            resWinCategories = new List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData>();
            foreach (var item in sourceCategoryDatas)
            {
                TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData tempData = new TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData();
                CommonMethod.Mapper(item, ref tempData);
                // The URL is the configured base value plus the folder path and the category id as
                // a .png file name. The query string gets a new value from Str.GenUniqueText on
                // each call, which makes each URL differ from the last one.
                tempData.ImageUrl = Config.GetValue("aliossUrl") + "categoryImage/Classification/" + verFile + "/" + tempData.CategoryId + ".png?v=" + Str.GenUniqueText();
                resWinCategories.Add(tempData);
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one changes the caller's items in place: ImageUrl and
        /// Sort are written onto the source objects, and the returned list holds those same
        /// objects.
        /// </summary>
        public static List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResGeneralCategoryData> GetTempCategoryData(List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResGeneralCategoryData> sourceCategoryDatas, string verFile = "v20220714", string sourefolder = "")
        {
            List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResGeneralCategoryData> ResData = new List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResGeneralCategoryData>();
            int sort = 0;
            foreach (var item in sourceCategoryDatas)
            {
                // An empty sourefolder leaves that path segment out, so the URL goes straight from
                // categoryImage/ to the version folder; a non-empty one is inserted followed by a
                // slash.
                item.ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + (sourefolder.IsEmpty() ? "" : sourefolder + "/") + verFile + "/" + item.CategoryId + ".png?v=" + Str.GenUniqueText();
                // Sort is renumbered 1, 2, 3… in input order, replacing whatever Sort the items
                // carried.
                sort++;
                item.Sort = sort;
                ResData.Add(item);
            }
            return ResData;
        }

        /// <summary>
        /// Same URL and Sort rules as the overload above, but each item is first copied with
        /// Mapper, so the source list keeps its original ImageUrl and Sort.
        /// </summary>
        public static List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData> GetTempCategoryData(List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData> sourceCategoryDatas, string verFile = "v20220714", string sourefolder = "")
        {
            List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData> ResData = new List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData>();
            int sort = 0;
            foreach (var item in sourceCategoryDatas)
            {
                TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData tempData = new TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData();
                CommonMethod.Mapper(item, ref tempData);
                tempData.ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + (sourefolder.IsEmpty() ? "" : sourefolder + "/") + verFile + "/" + tempData.CategoryId + ".png?v=" + Str.GenUniqueText();
                sort++;
                tempData.Sort = sort;
                ResData.Add(tempData);
            }
            return ResData;
        }

        /// <summary>
        /// Keeps only the categories whose Sort is wanted, ordered by Sort, and wraps each in a
        /// ResSpecialCategoryData carrying its grade. SortArr is needed when SortGradeDic is null,
        /// because the filter reads it.
        /// </summary>
        public static List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResSpecialCategoryData> GetV2CategoryData(List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData> sourceCategoryDatas, Dictionary<int, int> SortGradeDic = null, List<int> SortArr = null, string sourefolder = "Classification")
        {
            var verFile = "v20220714";
            // A supplied SortGradeDic takes precedence: its keys replace any SortArr passed in.
            if (SortGradeDic != null)
            {
                SortArr = SortGradeDic.Keys.ToList();
            }
            // Example: source Sorts 3, 1 and 7 with SortGradeDic {1:1, 3:2} give Filterlist Sorts
            // 1 and 3, in that order; 7 is dropped.
            var Filterlist = sourceCategoryDatas.Where(t => SortArr.Contains(t.Sort)).OrderBy(t => t.Sort).ToList();
            List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResSpecialCategoryData> ResData = new List<ResSpecialCategoryData>();
            for (int i = 0; i < Filterlist.Count(); i++)
            {
                var item = Filterlist[i];
                TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData tempData = new TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData();
                CommonMethod.Mapper(item, ref tempData);
                // Without a dictionary every item gets grade 1. With one, the lookup always finds
                // a key, because the filter kept only Sorts that are keys.
                int SortGrade = SortGradeDic == null ? 1 : SortGradeDic.FirstOrDefault(t => t.Key == item.Sort).Value.ToInt();
                // Only grade-1 items get a new image URL and a Sort equal to their 1-based
                // position in the filtered list. Other grades keep the values Mapper copied. In
                // the example above, Sort 1 becomes position 1 with a URL, and Sort 3 with grade 2
                // stays 3.
                if (SortGrade == 1)
                {
                    tempData.ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + verFile + "/" + tempData.CategoryId + ".png?v=" + Str.GenUniqueText();
                    tempData.Sort = i + 1;
                }
                ResData.Add(new ResSpecialCategoryData() { ResWinCategoryData = tempData, SpecialGrade = SortGrade });
            }
            return ResData;
        }

        /// <summary>
        /// Same filtering, grading and URL rules as the overload above, applied to a
        /// service-reference category type that Mapper copies into the local ResCategoryData.
        /// </summary>
        public static List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResSpecialCategoryData> GetV2CategoryData(List<zbs_Client_References.ICyteVexDataApiServiceReference.ResWinCategoryData> sourceCategoryDatas, Dictionary<int, int> SortGradeDic = null, List<int> SortArr = null, string sourefolder = "Classification")
        {
            var verFile = "v20220714";
            if (SortGradeDic != null)
            {
                SortArr = SortGradeDic.Keys.ToList();
            }
            var Filterlist = sourceCategoryDatas.Where(t => SortArr.Contains(t.Sort)).OrderBy(t => t.Sort).ToList();
            List<TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResSpecialCategoryData> ResData = new List<ResSpecialCategoryData>();
            for (int i = 0; i < Filterlist.Count(); i++)
            {
                var item = Filterlist[i];
                TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData tempData = new TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ResCategoryData();
                CommonMethod.Mapper(item, ref tempData);
                int SortGrade = SortGradeDic == null ? 1 : SortGradeDic.FirstOrDefault(t => t.Key == item.Sort).Value.ToInt();
                if (SortGrade == 1)
                {
                    tempData.ImageUrl = Config.GetValue("aliossUrl") + "WisdomStore/categoryImage/" + verFile + "/" + tempData.CategoryId + ".png?v=" + Str.GenUniqueText();
                    tempData.Sort = i + 1;
                }
                ResData.Add(new ResSpecialCategoryData() { ResWinCategoryData = tempData, SpecialGrade = SortGrade });
            }
            return ResData;
        }

        #endregion
        #region deepLink相关类转换
        /// <summary>
        /// Converts stored shipping addresses to response models. A null DefaultMark becomes 0, but
        /// AddressCategory must have a value, because .Value throws on a null nullable.
        /// </summary>
        public static List<ResConsumerShippingAddress> ResToConsumerShippingAddress(IEnumerable<ConsumerShippingAddressEntity> AddressList)
        {
            var retData = new List<ResConsumerShippingAddress>();
            foreach (var item in AddressList)
            {
                var t = new ResConsumerShippingAddress()
                {
                    AcceptAddress = item.AcceptAddress,
                    AcceptCity = item.AcceptCity,
                    AcceptCounty = item.AcceptCounty,
                    AcceptMobile = item.AcceptMobile,
                    AcceptName = item.AcceptName,
                    AcceptProvince = item.AcceptProvince,
                    AcceptStreet = item.AcceptStreet,
                    DefaultMark = item.DefaultMark ?? 0,
                    AddressCategory = item.AddressCategory.Value,
                    ConsumerShippingAddressId = item.ConsumerShippingAddressId,
                };
                // Mapper runs after the initializer on the same source; Tags is then set from the
                // comma-separated string, and only when that string has visible characters.
                CommonMethod.Mapper(item, ref t); if (!string.IsNullOrWhiteSpace(item.Tags))
                {
                    // Split keeps empty pieces, so "a,,b" becomes three entries, one of them
                    // empty.
                    t.Tags = item.Tags.Split(',');
                }
                retData.Add(t);
            }
            return retData;
        }
        /// <summary>
        /// Variant for customer addresses: AddressCategory is always fixed to 5 and CategoryId is
        /// carried over, then the same Mapper and Tags handling follows.
        /// </summary>
        public static List<ResConsumerShippingAddress> ResToConsumerShippingAddress(this IEnumerable<ResCustomerShippingAddress> AddressList)
        {
            var retData = new List<ResConsumerShippingAddress>();
            foreach (var item in AddressList)
            {
                var t = new ResConsumerShippingAddress() { AcceptProvince = item.AcceptProvince, AcceptCity = item.AcceptCity, AcceptCounty = item.AcceptCounty, AcceptStreet = item.AcceptStreet, AcceptAddress = item.AcceptAddress, AcceptMobile = item.AcceptMobile, AcceptName = item.AcceptName, DefaultMark = item.DefaultMark, CategoryId = item.CategoryId, AddressCategory = 5 };
                CommonMethod.Mapper(item, ref t); if (!string.IsNullOrWhiteSpace(item.Tags))
                {
                    t.Tags = item.Tags.Split(',');
                }
                retData.Add(t);
            }
            return retData;
        }
        #endregion

        /// <summary>
        /// Shared by every caller across requests; GetBaseColorList replaces it and
        /// GetConsumerTagColorList reads from it by index.
        /// </summary>
        public static List<string> BaseTagColorList = new List<string>();
        public static List<string> GetBaseColorList()
        {
            // The list always holds the same ten fixed colors, so the count check passes and the
            // method stores and returns them at once.
            var ResData = new List<string>() { "#f9cdcd", "#f7dfad", "#f3f0a6", "#cfe5f7", "#fbb8b8", "#d5fbc6", "#f5d8ec", "#e3d3ef", "#d2f7f5", "#f97973" };
            if(ResData.Count > 0)
            {
                BaseTagColorList = ResData; return ResData;
            }
            var count = 10;
            string ColorStr = "";
            int a = 0;
            int b = 0;
            int c = 0;
            while (count > 0)
            {
 
                a = new Random().Next(50, 255);
                b = new Random().Next(50, 200);
                c = new Random().Next(50, 200);
                ColorStr = "#" + a.ToString("X2") + b.ToString("X2") + c.ToString("X2");
                if (!ResData.Contains(ColorStr))
                {
                    ResData.Add(ColorStr);
                    count--;
                }
            }
            BaseTagColorList = ResData;
            return ResData;
        }
        /// <summary>
        /// 获取消费者标签
        /// </summary>
        /// <param name="tagNames"></param>
        /// <returns></returns>
        public static List<NormalTag> GetConsumerTagColorList(List<string> tagNames)
        {
            // Fills the shared palette on first use, or whenever it is empty, before indexing into
            // it.
            if (!BaseTagColorList.IsNotEmptyList())
            {
                GetBaseColorList();
            }
            List<NormalTag> ResData = new List<NormalTag>();
            // Sorts the caller's list in place, so the caller sees its tag names reordered after
            // this call.
            tagNames.Sort();
            NormalTag tempData = new NormalTag();
            for (int i = 0; i < tagNames.Count; i++)
            {
                tempData.TagName = tagNames[i];
                // Colors are assigned by position modulo 10 over the ten-entry palette, so a given
                // name's color depends on where it falls in sorted order. For example, ["b","a"]
                // sorts to ["a","b"], giving a the first color and b the second, and an eleventh
                // tag would share the first tag's color.
                tempData.FontColor = BaseTagColorList[i % 10];
                ResData.Add(tempData);
                // A fresh NormalTag is created after each add so that entries do not share one
                // instance.
                tempData = new NormalTag();
            }
            return ResData;

        }
        /// <summary>
        /// 获取消费者清单数据
        /// </summary>
        /// <param name="consumerMainModels"></param>
        /// <param name="consumerTagColorList"></param>
        /// <returns></returns>
        public static List<ResConsumerMainModel> ResToConsumerMainModel(this IEnumerable<ResConsumerMainModel> consumerMainModels, List<NormalTag> consumerTagColorList = null)
        {
            var retData = new List<ResConsumerMainModel>();
            // HasColor is computed once and gates the color lookup; without a usable color list,
            // items still get Tags but TagColorList is not touched.
            var HasColor = consumerTagColorList.IsNotEmptyList();
            foreach (var item in consumerMainModels)
            {
                // Items are changed in place and the same instances are returned; an empty
                // TagMainName leaves Tags and TagColorList as they were.
                if (item.TagMainName.IsNotEmpty())
                {
                    item.Tags = item.TagMainName.Split(',');
                    if (HasColor)
                    {
                        // Keeps only the color entries whose TagName appears among this item's
                        // split tags, so colors follow the passed list's order, not the tag order.
                        item.TagColorList = consumerTagColorList.Where(t => item.Tags.Contains(t.TagName)).ToList();
                    }
                }
                retData.Add(item);

            }
            return retData;

        }

        #region 优惠券相关
        /// <summary>
        /// 根据消费者标签筛选优惠券
        /// </summary>
        /// <param name="couponModels"></param>
        /// <param name="UniqueId"></param>
        /// <param name="Client"></param>
        /// <returns></returns>
        private static List<ResActivityCouponConfigModel> FilterConsumerTag(this IEnumerable<ResActivityCouponConfigModel> couponModels, string UniqueId, RequestHead<ClientEntity> Client = null)
        {
            var retData = new List<ResActivityCouponConfigModel>();
            var tempData = new ResActivityCouponConfigModel();
            // Resolves the current user from the request head; its CustomerId scopes both consumer
            // queries below.
            var user = TjCommon.GetUser(Client);
            foreach (var item in couponModels)
            {
                // Parses the stored ConsumerTags text into typed entries. Type 1 entries carry
                // consumer tag ids and type 2 entries carry product category ids.
                item.ConsumerTagList = item.ConsumerTags.ToString().ToList<ConsumerTagModel>();
                // With no entry of a given type the null-conditional chain yields null, and the
                // IsNotEmptyList checks then skip that query.
                var ProdList = item.ConsumerTagList?.FirstOrDefault(t => t.Type == 1)?.Tags.Select(t => t.Id).ToList();
                var ProductCategoryIdList = item.ConsumerTagList?.FirstOrDefault(t => t.Type == 2)?.Tags.Select(t => t.Id).ToList();
                var IsAllProd = false;
                List<string> ProdConsumerMainList = new List<string>();
                if (ProdList.IsNotEmptyList())
                {
                    // This one fixed tag id, accepted in upper or lower case, makes the coupon
                    // apply to every consumer, and no tag query is run.
                    if (ProdList.Contains("02FFA261-A121-46CF-BB92-550FB3FF2FED") || ProdList.Contains("02ffa261-a121-46cf-bb92-550fb3ff2fed"))
                    {
                        IsAllProd = true;
                    }
                    else
                    {
                        // Otherwise fetches the consumers linked to these tag ids for this
                        // customer and keeps their OpenIds to match against UniqueId.
                        ProdConsumerMainList = new ConsumerTagMainBLL().GetConsumerMainPageList(new { UserId = user.CustomerId, TagIds = string.Join(",", ProdList) }.ToJson(), null).Select(t => t.OpenId).ToList();
                    }
                }
                List<string> ProductCategoryConsumerMainList = new List<string>();
                // The category query runs only when the coupon is not already open to all, so a
                // coupon can cost up to two queries.
                if (ProductCategoryIdList.IsNotEmptyList() && !IsAllProd)
                {
                    ProductCategoryConsumerMainList = new ConsumerTagMainBLL().GetConsumerNoTagPageList(new { UserId = user.CustomerId, CateIds = string.Join(",", ProductCategoryIdList) }.ToJson(), null).Select(t => t.OpenId).ToList();
                }
                // The coupon is kept when UniqueId is found in either OpenId list or the coupon is
                // open to all; kept coupons are copied with Mapper, so the source items are not
                // returned.
                var Flag = (ProdConsumerMainList.Contains(UniqueId) || ProductCategoryConsumerMainList.Contains(UniqueId)) || IsAllProd;
                if (Flag)
                {
                    tempData = new ResActivityCouponConfigModel();
                    CommonMethod.Mapper(item, ref tempData);
                    retData.Add(tempData);
                }



            }

            return retData;
        }
        /// <summary>
        /// 优惠券主表转换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="result"></param>
        /// <param name="Client"></param>
        /// <param name="IsRole"></param>
        private static void ResToActivityCouponMainModel<T>(this T source, ref ResActivityCouponMainModel result, RequestHead<ClientEntity> Client = null, bool IsRole = false)
        {
            // Mapper always runs; the list fields below are filled only when IsRole is true and
            // the source is not empty.
            CommonMethod.Mapper(source, ref result);
            if (!IsRole || source.IsEmpty())
            {
                return;
            }
            // Reflects over the source's runtime properties and acts by property name, so any type
            // with these property names works. Each non-empty value is turned into a list, for
            // example PriceAddIds "a,b" into ["a","b"].
            foreach (var item in source.GetType().GetProperties())
            {
                var value = item.GetValue(source, null);
                if (!value.IsEmpty())
                {
                    if (item.Name == "PriceAddIds")
                    {
                        result.PriceAddIdList = value.ToString().Split(',').ToList();
                    }
                    if (item.Name == "ProductCategoryIds")
                    {
                        result.ProductCategoryIdList = value.ToString().Split(',').ToList();
                    }
                    if (item.Name == "ConsumerTags")
                    {
                        // ConsumerTags is parsed into typed entries rather than split on commas.
                        result.ConsumerTagList = value.ToString().ToList<ConsumerTagModel>();
                    }
                    if (item.Name == "ConditionValue")
                    {
                        result.ConditionValues = value.ToString().Split(',').ToList();
                    }
                }

            }
        }
        /// <summary>
        /// 优惠券主表转换-个性化配置表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="result"></param>
        /// <param name="Client"></param>
        /// <param name="IsRole"></param>
        private static void ResToCouponMainConfigModel<T>(this T source, ref ResActivityCouponConfigModel result, RequestHead<ClientEntity> Client = null, bool IsRole = false)
        {
            // Unlike ResToActivityCouponMainModel, this runs without the empty-source check, and
            // when IsRole is false it returns right after Mapper, leaving CouponName and
            // Description as mapped.
            CommonMethod.Mapper(source, ref result);
            if (!IsRole)
            {
                return;
            }
            var sourceType = source.GetType();
            var PriceAddList = new List<TagModel>();
            var ProductCategoryList = new List<TagModel>();

        
            foreach (var item in sourceType.GetProperties())
            {
                var value = item.GetValue(source, null);
                if (!value.IsEmpty())
                {
                    if (item.Name == "PriceAddIds")
                    {
                        // Resolves purity ids to named tags through ToTagModel. PriceAddIdList
                        // takes the resolved, upper-cased ids, which can include an extra id that
                        // ToTagModel appends.
                        PriceAddList = value.ToString().ToTagModel(1, Client);
                        result.PriceAddIdList = PriceAddList.Select(t => t.Id).ToList();
                    }
                    if (item.Name == "ProductCategoryIds")
                    {
                        ProductCategoryList = value.ToString().ToTagModel(2, Client);
                        // Category names come from ToTagModel, but ProductCategoryIdList keeps the
                        // raw split ids, with their original case and including any ids the lookup
                        // did not find.
                        result.ProductCategoryIdList = value.ToString().Split(',').ToList();
                    }
                    if (item.Name == "ConsumerTags")
                    {
                        result.ConsumerTagList = value.ToString().ToList<ConsumerTagModel>();
                    }
                    if (item.Name == "ConditionValue")
                    {
                        result.ConditionValues = value.ToString().Split(',').ToList();
                    }
                }

            }
            // DiscountType 2 gives a full-deduction title and 3 a discount-rate title; any other
            // type gives an empty name. For example, type 3 with ConditionMinAmount 1000 and
            // Amount 9 gives "满1000元可享9折".
            result.CouponName = $"{((result.DiscountType == 2) ? $"满{result.ConditionMinAmount}可全额抵扣" : ((result.DiscountType == 3) ? $"满{result.ConditionMinAmount}元可享{result.Amount}折" : ""))}";
            // Purity names with an empty Value are skipped, which drops the placeholder tag
            // ToTagModel may append. When a property was empty its list stays empty and the
            // brackets print with nothing inside.
            result.Description = $"仅限{$"成色（{string.Join("、", PriceAddList.Where(t => t.Value.IsNotEmpty()).Select(t => t.Value))}）"}、{$"品类（{string.Join("、", ProductCategoryList.Select(t => t.Value))}）"}产品使用。";

        }
        /// <summary>
        /// tag转换
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="type"></param>
        /// <param name="Client"></param>
        private static List<TagModel> ToTagModel(this string obj, int type, RequestHead<ClientEntity> Client = null)
        {
            // type 1 resolves purity ids to their names and type 2 resolves category ids; any
            // other type returns an empty list.
            var user = TjCommon.GetUser(Client);
            var result = new List<TagModel>();
            switch (type)
            {
                case 1:
                    var PriceAddIdStr = obj;
                    // A customer role flag, checked per call through ZJCommonInfo, switches on the
                    // id rewriting below.
                    if (new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool())
                    {
                        var UpperFlag = false;
                        // If the string already holds the PriceAddId999 id, occurrences of
                        // PriceAddId9999 are removed and the doubled commas left behind are
                        // collapsed. Otherwise, if only PriceAddId9999 is present, the whole
                        // string is upper-cased and that id is swapped for PriceAddId999.
                        if (PriceAddIdStr.Contains(EnumPriceAddId.PriceAddId999))
                        {
                            PriceAddIdStr = PriceAddIdStr.Replace(EnumPriceAddId.PriceAddId9999, "").Replace(",,", ",");
                            UpperFlag = true;

                        }
                        else if (PriceAddIdStr.Contains(EnumPriceAddId.PriceAddId9999))
                        {
                            PriceAddIdStr = PriceAddIdStr.ToUpper().Replace(EnumPriceAddId.PriceAddId9999, EnumPriceAddId.PriceAddId999);
                            UpperFlag = true;

                        }
                        // Looks up names for the rewritten ids and upper-cases each returned id,
                        // so callers compare ids in upper case.
                        result = new StoreCommonPriceAddBLL().GetList(new { PriceAddIds = PriceAddIdStr }.ToJson()).Select(t => new TagModel() { Id = t.PriceAddId.ToUpper(), Value = t.PriceAddName }).ToList();
                        if (UpperFlag)
                        {
                            // After a rewrite, an entry with the PriceAddId9999 id and no Value is
                            // appended, keeping that id in the list while the description filter
                            // on Value leaves it out.
                            result.Add(new TagModel() { Id = EnumPriceAddId.PriceAddId9999.ToUpper() });
                        }
                    }
                    else
                    {
                        result = new StoreCommonPriceAddBLL().GetList(new { PriceAddIds = PriceAddIdStr }.ToJson()).Select(t => new TagModel() { Id = t.PriceAddId.ToUpper(), Value = t.PriceAddName }).ToList();
                    }
                    break;
                case 2:
                    // Keeps only index categories whose id is exactly one of the split ids; the
                    // match is case-sensitive, and ids without a match are dropped.
                    var tempList = obj.Split(',').ToList();
                    var TempCategoryRes=new ZJDataInfo(null).GetIndexCategoryList(Client).Where(t => tempList.Contains(t.CategoryId)).Select(t => new TagModel() { Id = t.CategoryId.ToUpper(), Value = t.CategoryName }).ToList();
                    result = TempCategoryRes;
                    break;
            }
            return result;
        }


        /// <summary>
        /// 转换为TO活动优惠券配置表信息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="Client"></param>
        private static List<ActiveCouponConfigModel> ToActiveCouponConfigList(this List<ResActivityCouponConfigModel> source, RequestHead<ClientEntity> Client = null)
        {
            var retData = new List<ActiveCouponConfigModel>();
            var tempData = new ActiveCouponConfigModel();
            foreach (var item in source)
            {
                tempData = new ActiveCouponConfigModel();
                // Each coupon is mapped into the target model, then both id lists are resolved
                // through ToTagModel, so every item costs further lookups.
                CommonMethod.Mapper(item, ref tempData);


                // PriceAddIds and ProductCategoryIds are turned into text with ToString before
                // resolving, and a null value there would throw on that call.
                var AddIdList = item.PriceAddIds.ToString().ToTagModel(1, Client);
                var ProductCategoryIdList = item.ProductCategoryIds.ToString().ToTagModel(2, Client);
                // Same title and description rules as ResToCouponMainConfigModel, applied to the
                // mapped copy's fields.
                tempData.CouponName = $"{((tempData.DiscountType == 2) ? $"满{tempData.ConditionMinAmount}可全额抵扣" : ((tempData.DiscountType == 3) ? $"满{tempData.ConditionMinAmount}元可享{tempData.Amount}折" : ""))}";
                tempData.Description = $"仅限{$"成色（{string.Join("、", AddIdList.Where(t => t.Value.IsNotEmpty()).Select(t => t.Value))}）"}、{$"品类（{string.Join("、", ProductCategoryIdList.Select(t => t.Value))}）"}产品使用。";
                retData.Add(tempData);
            }
            return retData;
        }
        /// <summary>
        /// Same steps as ToActiveCouponConfigList, producing ConsumerCouponConfigModel items.
        /// </summary>
        private static List<ConsumerCouponConfigModel> ToConsumerCouponConfigList(this List<ResActivityCouponConfigModel> source, RequestHead<ClientEntity> Client = null)
        {
            var retData = new List<ConsumerCouponConfigModel>();
            var tempData = new ConsumerCouponConfigModel();
            foreach (var item in source)
            {
                tempData = new ConsumerCouponConfigModel();
                CommonMethod.Mapper(item, ref tempData);
                var AddIdList = item.PriceAddIds.ToString().ToTagModel(1, Client);
                var ProductCategoryIdList = item.ProductCategoryIds.ToString().ToTagModel(2, Client);
                tempData.CouponName = $"{((tempData.DiscountType == 2) ? $"满{tempData.ConditionMinAmount}可全额抵扣" : ((tempData.DiscountType == 3) ? $"满{tempData.ConditionMinAmount}元可享{tempData.Amount}折" : ""))}";
                tempData.Description = $"仅限{$"成色（{string.Join("、", AddIdList.Where(t => t.Value.IsNotEmpty()).Select(t => t.Value))}）"}、{$"品类（{string.Join("、", ProductCategoryIdList.Select(t => t.Value))}）"}产品使用。";
                retData.Add(tempData);
            }
            return retData;
        }

        /// <summary>
        /// 转换为TO活动中奖信息
        /// </summary>
        /// <param name="resActivityAwards"></param>
        public static List<StrategyItemModel> GetPrizeItems(this List<ResActivityAwardsModel> resActivityAwards)
        {
            var strategyItems = new List<StrategyItemModel>();
            var tempData = new StrategyItemModel();
            foreach (var item in resActivityAwards)
            {
                tempData = new StrategyItemModel();

                // Prize levels 1 to 8 get a matching title, and any other level gets an empty
                // title.
                tempData.ItemTitle = item.PrizeLevel switch
                {
                    1 => "一等奖：",
                    2 => "二等奖：",
                    3 => "三等奖：",
                    4 => "四等奖：",
                    5 => "五等奖：",
                    6 => "六等奖：",
                    7 => "七等奖：",
                    8 => "八等奖：",
                    _ => ""
                };
                // Content is set only when AwardTitle is not empty; the bracket shows the prize
                // kind for types 11, 21 and 22 and is empty otherwise. For example, level 2 with
                // title "Cup" and type 11 gives "二等奖：" and "Cup（实物）".
                if (item.AwardTitle.IsNotEmpty())
                {
                    tempData.ItemContent = item.AwardTitle + "（" + (item.PrizeType == 11 ? "实物" : (item.PrizeType == 21 ? "积分" : (item.PrizeType == 22 ? "优惠券" : ""))) + "）";
                }
                strategyItems.Add(tempData);
            }
            return strategyItems;


        }

        #endregion


        #region FAQ转换
        /// <summary>
        /// Appends tags parsed from TagsStr and then TagAlbumsStr to the caller's list, skipping
        /// names already present; only these two strings are read.
        /// </summary>
        public static void ConvTagStrList(ref List<string> tagStrList, string PriceMechanismId = "", string CategoryItemId = "", string TagsStr = "", string TagAlbumsStr = "")
        {

            if (TagsStr.IsNotEmpty())
            {
                // Full-width commas are normalised to ASCII commas and empty pieces are dropped
                // before merging.
                var TagData = TagsStr.Replace("，", ",").Split(',').Where(t => t.IsNotEmpty());
                // Except also removes duplicates within the new batch. For example, a list ["A"]
                // and TagsStr "A，B,B" add only "B".
                tagStrList.AddRange(TagData.Except(tagStrList));
            }
            if (TagAlbumsStr.IsNotEmpty())
            {
                var TagData = TagAlbumsStr.Replace("，", ",").Split(',').Where(t => t.IsNotEmpty());
                tagStrList.AddRange(TagData.Except(tagStrList));
            }


        }
        #endregion

        /// <summary>
        /// Builds the category tree recursively. Each entry at the current level gets as children
        /// the entries whose ParentId equals its FeedbackCategoryId, ordered by SortCode, and each
        /// child level is built the same way from the full list. The parent links must form a tree,
        /// since a cycle would recurse without end.
        /// </summary>
        public static List<ResFeedbackCategoryList> ConvertFeedbackCategoryList(this IEnumerable<FeedbackCategoryEntity> levelCategoryEntities, IEnumerable<FeedbackCategoryEntity> feedbackCategories)
        {
            var resFeedbackCategoryLists = new List<ResFeedbackCategoryList>();
            ResFeedbackCategoryList resFeedbackCategoryLists1 = new ResFeedbackCategoryList();
            foreach (var item in levelCategoryEntities)
            {
                resFeedbackCategoryLists1 = new ResFeedbackCategoryList();
                CommonMethod.Mapper(item, ref resFeedbackCategoryLists1);
                var currentCategories=feedbackCategories.Where(t => t.ParentId == item.FeedbackCategoryId).OrderBy(t => t.SortCode);

                // Leaf categories leave FeedbackCategoryModels as Mapper set it rather than
                // assigning an empty list.
                if (currentCategories.IsNotEmptyList())
                {
                    resFeedbackCategoryLists1.FeedbackCategoryModels = currentCategories.ConvertFeedbackCategoryList(feedbackCategories);
                }
                resFeedbackCategoryLists.Add(resFeedbackCategoryLists1);
            }
            return resFeedbackCategoryLists;
        }

        /// <summary>
        /// 物流信息转换
        /// </summary>
        /// <param name="resultData"></param>
        /// <param name="redisFlag"></param>
        /// <returns></returns>
        public static ResExpressInfo ToResExpressInfo(ApiResultData resultData, ref bool redisFlag)
        {
            // Returns null when the result, its msgData or its route list is missing; in that case
            // redisFlag is not assigned and keeps the caller's value.
            ResExpressInfo express = null;
            try
            {


                if (resultData == null || resultData.msgData == null || !resultData.msgData.routeResps.IsNotEmptyList())
                {
                    return express;
                }
                express = new ResExpressInfo();
                // Only the first route response is used; any further responses are ignored.
                var hasData = resultData.msgData.routeResps[0];

                express.ExpInfoNo = hasData.mailNo;
                express.ExpInfoTel = "";
                express.ExpInfoStatus = "0";
                express.ExpSpellName = "";
                express.ExpTextName = "";
                express.UpdateTime = "";

                var info = hasData.routes;



                var foreachTempData = new List<ExpInfo>();
                foreach (var item in info)
                {
                    var repeatdata = new ExpInfo()
                    {
                        Time = item.acceptTime,
                        Context = item.remark,
                        UpdateTime = item.acceptTime.ToDate(),
                    };
                    // The status is overwritten on each step, so it ends as the opCode of the last
                    // route in input order, before sorting. With no routes it stays "0".
                    express.ExpInfoStatus = item.opCode;
                    foreachTempData.Add(repeatdata);
                }
                // Steps are shown newest first, sorted by the parsed accept time.
                express.ExpInfo = foreachTempData.OrderByDescending(t => t.UpdateTime).ToList();
                // redisFlag is true only when that final status equals "8000", and false
                // otherwise.
                if (express.ExpInfoStatus == "8000")
                {
                    redisFlag = true;
                }
                else
                {
                    redisFlag = false;
                }
            }
            catch
            {

            }
            return express;
        }
    }
}
