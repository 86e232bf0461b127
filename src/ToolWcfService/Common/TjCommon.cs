/*
 * Static helpers for the service. They turn dates into Unix timestamps, read the client off token
 * and request-head wrappers, and build the scene string for a mini-program code from a category
 * id. They also draw a machine code not yet stored, turn tag names into coloured tags, check text
 * against a sensitive-word list, and map integer codes to field names or page codes. Gettime is a
 * thin wrapper over DttoInt. The two GetTagNames overloads share one colour table, except that
 * 黄金镶嵌 and 铂金镶嵌 are only listed in the string overload. The only outside state is the machine
 * table read by GetUniqueMachineEncode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;

using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public static partial class TjCommon
    {

        /// <summary>
        /// 获取服务器Unix时间戳
        /// </summary>
        /// <returns></returns>
        public static int Gettime(string userId = "0", int device = 6)
        {
            try
            {
                // With no argument, DttoInt uses the current local time, so this is the number of
                // seconds since the epoch.
                var time = TjCommon.DttoInt();
                return time;
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception and keeps its original stack trace.
                throw;
            }
        }

        #region 全局判断方法

        /// <summary>
        /// 日期转成时间戳:传入Nullable<DateTime> 时间，返回转换后的时间戳(秒)
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int DttoInt(DateTime? time = null)
        {
            // A null time means the current local time.
            if (!time.HasValue)
            {
                time = DateTime.Now;
            }
            // TimeZone.ToLocalTime treats this unspecified-kind date as UTC, so startTime is the
            // epoch shown in local clock time. For example, at UTC+8 it is 1970-01-01 08:00, and a
            // local time of 08:01:00 that day gives 60.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Subtracting nullables gives a TimeSpan?, and the cast cannot fail because time was
            // given a value above.
            TimeSpan toNow = (TimeSpan)(time - startTime);
            // Fractional seconds are dropped when the total is cast to int.
            return (int)toNow.TotalSeconds;
        }

        /// <summary>
        /// 日期转成时间戳:传入Nullable<DateTime> 时间，返回转换后的时间戳ms毫秒
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long DtMillitoLong(DateTime? time = null)
        {
            if (!time.HasValue)
            {
                time = System.DateTime.Now;
            }
            // The time is converted to UTC before subtracting the UTC epoch, and ticks are 100 ns,
            // so dividing by 10000 gives milliseconds. For example, 1.5 s after the epoch is
            // 15,000,000 ticks, which gives 1500.
            long TimeStampMilli = (time.Value.ToUniversalTime().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).Ticks) / 10000;
            return TimeStampMilli;
        }

        /// <summary>
        /// 获取token用户信息
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        public static ClientEntity GetUser(this TokenCheck<ClientEntity> client)
        {
            // A null wrapper gives null rather than throwing.
            return client?.Data;
        }

        /// <summary>
        /// 获取head用户信息
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        public static ClientEntity GetUser(this RequestHead<ClientEntity> client)
        {
            // This never returns null: a missing wrapper or missing Data gives an empty
            // ClientEntity.
            return client?.Data ?? new ClientEntity();
        }

        /// <summary>
        /// 获取门店参数
        /// </summary>
        /// <param name="clientData"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string GetScene(this ClientEntity clientData, ReqGetWinMiniProCodeUrlModel model)
        {
            string scene = "";
            string functional = "";
            // The first four characters of CategoryId select the page, so "P_04_2" gives
            // functional "P_04". A non-empty CategoryId shorter than four characters makes
            // Substring throw.
            if (model.CategoryId.IsNotEmpty())
            {
                functional = model.CategoryId.Substring(0, 4);
            }
            string subFlag = "";
            if (model.CategoryId.IsNotEmpty())
            {
                // Replace strips every "P_04_"-style prefix, leaving the sub-flag, so "P_04_2"
                // gives subFlag "2".
                subFlag = model.CategoryId.Replace(functional + "_", "");
            }
            // An empty CategoryId leaves functional as "", which falls to the default branch.
            switch (functional)
            {
                case "P_01":
                    // This case also writes the page path into the caller's model, not just the
                    // returned scene.
                    model.Url = "pages/home/index";
                    if (subFlag == "1")
                    {
                        // "P_01_1" with SceneParam "x" gives "P_01_1,x", while any other P_01
                        // sub-flag returns an empty scene.
                        scene += model.CategoryId + "," + model.SceneParam;
                    }
                    break;
                // Sub-flag 1 gives "category,param". Any other sub-flag adds the client's customer
                // code (or model.EnCode when the client is null or has none), then "_" and the
                // machine code. With no client or machine, that tail is just the code and "_".
                case "P_04": //全店镜子
                    if (subFlag == "1")
                    {
                        scene += model.CategoryId + "," + model.SceneParam;
                    }
                    else
                    {
                        //门店上传的镜子
                        scene += model.CategoryId + "," + model.SceneParam + "," + (clientData?.CustomerEnCode ?? model.EnCode) + "_" + clientData?.Machine?.EnCode;
                    }
                    break;
                case "P_06"://首页跳转
                    // For example, "P_06_1", param "p" and customer code "C1" give
                    // "P_06_1,p,C1_A".
                    scene += model.CategoryId + "," + model.SceneParam + "," + (clientData?.CustomerEnCode ?? model.EnCode) + "_A";
                    break;
                default:
                    // Unknown prefixes return only SceneParam, or "" when it is null.
                    scene = model.SceneParam ?? "";
                    break;
            }
            return scene;
        }

        /// <summary>
        /// 获取唯一的门店设备标志
        /// </summary>
        /// <returns></returns>
        public static string GetUniqueMachineEncode(this MachineMainEntity mainEntity)
        {
            // The candidate is checked against stored machines. On a collision the method calls
            // itself for a fresh code, so it keeps drawing until it finds a code not already
            // stored.
            var encode = Str.GenUnique6Text();
            var wisdomStoreMachineDetail = new MachineMainBLL().GetEntitysByField(t => t.EnCode == encode)?.FirstOrDefault();
            if (wisdomStoreMachineDetail != null)
            {
                return mainEntity.GetUniqueMachineEncode();
            }
            return encode;
        }

        /// <summary>
        /// 获取多个标签名
        /// </summary>
        /// <param name="tagList"></param>
        /// <param name="tlist"></param>
        public static void GetTagNames(List<string> tagList, List<NormalTag> tlist)
        {
            // Tags are appended to the caller's tlist, which is not cleared first.
            foreach (var item in tagList)
            {
                // Only exactly empty strings are skipped here.
                if (item == "")
                {
                    continue;
                }
                NormalTag nt = new NormalTag();
                nt.TagName = item;

                //改造写死颜色
                switch (item)
                {
                    case "港福":
                    case "德诚":
                    case "水贝展厅":
                        // Inside the foreach, continue skips the Add, so these three names never
                        // become tags.
                        continue;
                    case "新品":
                        nt.FontColor = "#ff0071";
                        break;
                    case "精品":
                        nt.FontColor = "#ff7e00";
                        break;
                    case "热销":
                        nt.FontColor = "#ff0000";
                        break;
                    case "5G":
                        nt.FontColor = "#e514e8";
                        break;
                    case "3D":
                        nt.FontColor = "#6700d1";
                        break;
                    case "IP":
                        nt.FontColor = "#006cff";
                        break;
                    case "爆":
                        nt.FontColor = "#ff0000";
                        break;
                    case "惠":
                        nt.FontColor = "#ff0000";
                        break;
                    case "云仓":
                        nt.FontColor = "#6700d1";
                        break;
                    case "自有云仓":
                        nt.FontColor = "#6700d1";
                        break;
                    case "成品配饰":
                    case "金镶玉":
                    case "钻石镶嵌":
                    case "特价大钻":
                        nt.FontColor = "#da4b29";
                        break;
                    case "镯扣含金量999":
                    case "镯扣含金量900":
                        nt.FontColor = "#0036ff"; //蓝色
                        break;
                    // Any tag not named above still gets added, in purple.
                    default:
                        nt.FontColor = "#6700d1";
                        break;
                }
                tlist.Add(nt);
            }
        }

        /// <summary>
        /// 获取多个标签名
        /// </summary>
        /// <param name="tagsStr"></param>
        /// <returns></returns>
        public static List<NormalTag> GetTagNames(this string tagsStr)
        {
            // TrimEnd runs before the full-width comma is replaced. For example, "新品，5G，" keeps
            // its last full-width comma, which then splits into an empty piece that Where drops.
            // So "新品，5G，" gives ["新品","5G"].
            var tagList = tagsStr?.TrimEnd(',').Replace("，", ",").Split(',')?.Where(t => t.IsNotEmpty());
            if (!tagList.IsNotEmptyList())
            {
                // When no usable tags remain, a new empty list is returned.
                return new List<NormalTag>();
            }
            List<NormalTag> tlist = new List<NormalTag>();
            foreach (var item in tagList)
            {
                // Empty items are already removed by the Where above, so this is a second guard.
                if (item == "")
                {
                    continue;
                }
                NormalTag nt = new NormalTag();
                nt.TagName = item;

                //改造写死颜色
                switch (item)
                {
                    case "港福":
                    case "德诚":
                    case "水贝展厅":
                        // As in the list overload, these names are dropped from the result.
                        continue;
                    case "新品":
                        nt.FontColor = "#ff0071";
                        break;
                    case "精品":
                        nt.FontColor = "#ff7e00";
                        break;
                    case "5G":
                        nt.FontColor = "#e514e8";
                        break;
                    case "3D":
                        nt.FontColor = "#6700d1";
                        break;
                    case "IP":
                        nt.FontColor = "#006cff";
                        break;
                    case "热销":
                    case "爆":
                    case "惠":
                        nt.FontColor = "#ff0000";
                        break;
                    case "云仓":
                        nt.FontColor = "#6700d1";
                        break;
                    case "自有云仓":
                        nt.FontColor = "#6700d1";
                        break;
                    case "成品配饰":
                    case "金镶玉":
                    case "钻石镶嵌":
                    // These two are mapped to the orange-red colour only in this overload.
                    case "黄金镶嵌":
                    case "铂金镶嵌":
                    case "特价大钻":
                        nt.FontColor = "#da4b29";
                        break;
                    case "镯扣含金量999":
                    case "镯扣含金量900":
                        nt.FontColor = "#0036ff"; //蓝色
                        break;
                    default:
                        nt.FontColor = "#6700d1";
                        break;
                }
                tlist.Add(nt);
            }
            return tlist;
        }

        /// <summary>
        /// 【全局】智选敏感词功能判断,返回Bool 是否通过。
        /// </summary>
        /// <param name="list">需要匹配的标准列表</param>
        /// <param name="verifyValue">敏感校验关键词</param>
        /// <param name="bandName">错误敏感关键词字符串</param>
        /// <returns></returns>
        public static bool CheckSensitiveList(this IEnumerable<string> list, string verifyValue, ref string bandName)
        {
            // Spaces are removed first, so "a b" is checked as "ab" and spaced-out words still
            // match.
            verifyValue = verifyValue.IsNotEmpty() ? verifyValue.Replace(" ", "") : verifyValue;
            if (list.IsNotEmptyList() && verifyValue.IsNotEmpty())
            {
                // This is a substring test, so a list entry matches when it appears anywhere in
                // the value. An empty entry would match any non-empty value.
                var exitsist = list.Where(t => verifyValue.Contains(t));
                if (exitsist.IsNotEmptyList())
                {
                    // The first matching entry, in list order, is reported, and false means the
                    // value failed. bandName is left unchanged when the check passes.
                    bandName = exitsist.FirstOrDefault();
                    return false;
                }
            }
            // An empty list or an empty value passes.
            return true;
        }

        /// <summary>
        /// 转换开关查询枚举
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ConvertSearchKey(this int value)
        {
            string name = "";
            // Values not listed give "". Both 6 and 11 map to ClassificationId.
            switch (value)
            {
                case 1://客户专属
                    name = "SpecialTypeId";
                    break;
                case 2://商品类别
                    name = "CategoryId";
                    break;
                case 3://标签类型
                    name = "TagId";
                    break;
                case 4://标签
                    name = "TagItemId";
                    break;
                case 5://金种
                    name = "GoldTypeItemId";
                    break;
                case 6://商品分类
                    name = "ClassificationId";
                    break;
                case 11://商品分类
                    name = "ClassificationId";
                    break;
            }
            return name;
        }


        /// <summary>
        /// 获取收藏分类
        /// </summary>
        /// <returns></returns>
        public static int GetCollectCategoryId(this RequestHead<ClientEntity> client)
        {
            // Only the exact strings 21 and 31 give 2. The other listed AppIds, a missing AppId
            // and any other value all give 1.
            int categoryId = 1;//默认微信
                               //安卓和IOS 的APPID
            if (client.AppId.IsNotEmpty() && "22,23,32,33".Split(',').Contains(client.AppId))
            {
                categoryId = 1;
            }
            else if (client.AppId.IsNotEmpty() && "21,31".Split(',').Contains(client.AppId))
            {
                categoryId = 2;
            }
            return categoryId;
        }

        /// <summary>
        ///根据DataCategoryId获取对应的功能页面code
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>

        public static string GetFunctionalCodeByDataCategoryId(this int? value)
        {
            string name = "";
            // An empty value gives "" before the switch runs.
            if (value.IsEmpty())
            {
                return "";
            }
            // 1 gives "productDetail" and 11 gives "ActiveDetail". Every other value gives
            // "ProductList".
            switch (value)
            {
                case 1:
                    name = "productDetail";
                    break;
                case 11:
                    name = "ActiveDetail";
                    break;
                default:
                    name = "ProductList";
                    break;
            }
            return name;
        }

        /// <summary>
        ///根据CategoryId获取对应的功能页面code
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetFunctionalCodeByCategoryId(this int? value, int? activityType = null)
        {
            string name = "";
            // An empty value returns "". If the IsEmpty check lets a null through, the HasValue
            // guard below still returns "".
            if (value.IsEmpty())
            {
                return "";
            }
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case 1:
                        name = "ActiveDetail";
                        break;
                    case 11:
                        // For 11, only activityType 1 gives ActiveDetail. Any other activityType,
                        // including null, gives ADLink.
                        if (activityType == 1)
                            name = "ActiveDetail";
                        else
                            name = "ADLink";
                        break;
                    default:
                        // Every value other than 11 gives ActiveDetail.
                        name = "ActiveDetail";
                        break;
                }
            }
            return name;
        }
        #endregion
    }
}
