/*
 * Serves a customer's cached consumer-tag lists and manages mini-program skins: it reads and seeds
 * a skin's style list, returns editable style parameters, saves per-style parameter values, and
 * copies skins into new ones. Every method that accepts a RequestHead first writes it into the
 * shared client field, so later calls on the same instance use that caller, including the nested
 * InsertAppSkin call from InsertAppStyle. Cached reads check Redis by key, treat an empty list as
 * a miss, query the BLL, and write back for StaticDataExpireTime minutes only when the result is
 * non-empty. A detail row with ScenesId "APPSkinStyleInfo" links a skin to its chosen style.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Cache.Base;
using Learun.Cache.Factory;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ZJCommonInfo
    {
        /// <summary>
        /// Builds colored tags from the current customer's tag names and caches them per customer.
        /// </summary>
        public List<NormalTag> GetConsumerTagColorList(ReqConsumerModel data = null, RequestHead<ClientEntity> Client = null)
        {
            // When Client is null the client stored by an earlier call stays in use.
            if (Client != null)
            {
                client = Client;
            }
            ClientEntity tmpUser = TjCommon.GetUser(client);

            // The key ends with CustomerEnCode, so each customer has its own cache entry.
            string redisKey = $"{nameof(ToolWcfService)}_{nameof(ZJCommonInfo)}_{nameof(GetConsumerTagColorList)}_{tmpUser.CustomerEnCode}";

            List<NormalTag> list = redisCache.GetCache<List<NormalTag>>(redisKey);
            // An empty cached list counts as a miss, so customers without tags hit the database on
            // every call.
            if (list.IsNotEmptyList())
            {
                return list;
            }

            // Tag names are passed to ConvertMethod in creation-date order, oldest first.
            List<string> tagName = new ConsumerTagMainBLL().GetPageList(null, new
            {
                CustomerId = tmpUser.CustomerId
            }.ToJson()).OrderBy(t => t.CreateDate).Select(t => t.TagMainName).ToList();

            // Returns null, not an empty list, when the customer has no tags.
            if (!tagName.IsNotEmptyList())
            {
                return null;
            }

            List<NormalTag> colorList = ConvertMethod.GetConsumerTagColorList(tagName);

            if (colorList.IsNotEmptyList())
            {
                redisCache.WriteCache(colorList, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
            }

            return colorList;
        }


        /// <summary>
        /// Returns tags with IsSys = 1 and EnabledMark = 1 under one cache key shared by all
        /// customers.
        /// </summary>
        public List<ConsumerTagMainEntity> GetSysConsumerTagList()
        {
            string redisKey = $"{nameof(ToolWcfService)}_{nameof(ZJCommonInfo)}_{nameof(GetSysConsumerTagList)}";
            var list = redisCache.GetCache<List<ConsumerTagMainEntity>>(redisKey);
            if (list.IsNotEmptyList())
            {
                return list;
            }
            list = new ConsumerTagMainBLL().GetList(new
            {
                IsSys = 1,
                EnabledMark = 1
            }.ToJson()).ToList();

            if (list.IsNotEmptyList())
            {
                redisCache.WriteCache(list, redisKey, DateTime.Now.AddMinutes(StaticDataExpireTime));
            }
            return list;
        }


        /// <summary>
        /// 获取微信小程序样式列表
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<List<ResAPPSkinStyleList>> GetAPPSkinStyleList(RequestHead<ClientEntity> Client = null)
        {
            ResEntity<List<ResAPPSkinStyleList>> res = new ResEntity<List<ResAPPSkinStyleList>>();
            if (Client != null)
            {
                client = Client;
            }
            try
            {
                var tmpUser = TjCommon.GetUser(client);

                // The skin comes from GetResCustomerAPPSkin for the caller's CustomerId. Its
                // styles are sorted by SortCode before any branch below runs.
                var resStyle = GetResCustomerAPPSkin(new { CustomerId = tmpUser.CustomerId }.ToJson(), client, true);

                // 查询样式列表
                var styles = new StoreAPPSkinStyleBLL().GetAPPSkinStyleModels(new
                {
                    APPSkinId = resStyle.APPSkinId,
                }.ToJson()).OrderBy(t => t.SortCode).ToList();

                // SystemMark 0 keeps the current skin and may seed its style row. Any other value
                // copies the skin through InsertAppSkin and switches to the copy.
                if (resStyle != null)
                {
                    if (resStyle.SystemMark == 0)
                    {
                        // Seeding happens only when the skin has no "APPSkinStyleInfo" detail yet.
                        if (new CommonAPPSkinDetailBLL().GetResAPPSkins(null, new
                        {
                            APPSkinId = resStyle.APPSkinId,
                        }.ToJson()).Where(t => t.ScenesId == "APPSkinStyleInfo").FirstOrDefault().IsEmpty())
                        {
                            var commonDal = new CommonAPPSkinDetailBLL();
                            // ValueA takes the ParameterCode of the lowest-SortCode config detail
                            // stored under this fixed ParamCode.
                            var tagOrder = new StoreCommonConfigDetailBLL().GetList(new
                            {
                                ParamCode = "4FD97C6D-10C0-4D3D-9D71-F51C90C7AAC9",
                            }.ToJson()).OrderBy(n => n.SortCode).FirstOrDefault();
                            // SkinValue is the style with the smallest SortCode. For example,
                            // styles A(SortCode 1) and B(SortCode 2) give A.
                            CommonAPPSkinDetailEntity resSkinDetail = new CommonAPPSkinDetailEntity()
                            {
                                APPSkinId = resStyle.APPSkinId,
                                ScenesId = "APPSkinStyleInfo",
                                EnabledMark = 1,
                                SkinValue = styles.OrderBy(n => n.SortCode).FirstOrDefault().StyleId,
                                ValueA = tagOrder.ParameterCode,
                            };
                            commonDal.SaveEntity(null, resSkinDetail);

                            // Marks the seeded style as default in the returned list, so the
                            // response matches the saved row.
                            foreach (var item in styles)
                            {
                                if (item.StyleId == resSkinDetail.SkinValue)
                                {
                                    item.DefaultMark = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // If ChangeAPPSkin does not report Success, its code and message are
                        // returned and Data stays unset.
                        var appskinId = InsertAppSkin(resStyle.APPSkinId);
                        var newStyle = ChangeAPPSkin(new AccountSearch()
                        {
                            SearchString = appskinId
                        });
                        if (newStyle.Code != EnumCode.Success)
                        {
                            res.Msg = newStyle.Msg;
                            res.Code = newStyle.Code;
                            return res;
                        }
                    }
                }
                // In the copy branch, the returned styles are the ones queried with the original
                // skin's APPSkinId.
                res.Data = styles;
                res.RecordCount = styles.Count;
                res.Code = EnumCode.Success;
                res.Msg = "获取成功！";
            }
            catch (Exception ex)
            {
                // Any exception is recorded on res together with this method's name.
                res.Error(ex, MethodBase.GetCurrentMethod().Name);
            }
            return res;
        }

        /// <summary>
        /// 获取样式配置列表
        /// </summary>
        /// <param name="Client"></param>
        /// <returns></returns>
        public ResEntity<ResAPPSkinStyleModel> GetAPPSkinStyleModels(RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            ResEntity<ResAPPSkinStyleModel> res = new ResEntity<ResAPPSkinStyleModel>();
            ResAPPSkinStyleModel resAPPSkinStyleModel = new ResAPPSkinStyleModel();

            // Loads the customer's style items with 0 as the second argument. It leaves out
            // ParamSort, HomeReferralArea, SearchBar, NoticeBar and ThemeColor, so those keys are
            // not offered for editing here.
            resAPPSkinStyleModel.APPSkinStyleItem = new StoreAPPSkinStyleDetailBLL().GetAPPSkinStyleItem(client.Data.CustomerId, 0).Where(n => n.ParamKey != "ParamSort")
                .Where(n => n.ParamKey != "HomeReferralArea").Where(n => n.ParamKey != "SearchBar").Where(n => n.ParamKey != "NoticeBar").Where(n => n.ParamKey != "ThemeColor")
                .OrderBy(n => n.SortCode).ToList();

            foreach (var item in resAPPSkinStyleModel.APPSkinStyleItem)
            {
                // ParamValues holds a JSON list of id/label options. For example, with options
                // [{Id:"1", Lable:"Small"}], ParamValue null and DefaultValue "1", ParamValue
                // becomes "1" and Label becomes "Small". An unmatched id leaves Label null.
                if (item.ParamValues.IsNotEmpty())
                {
                    var BaseValues = item.ParamValues.ToObject<List<ParamValueModel<string>>>();
                    item.ParamValue = item.ParamValue ?? item.DefaultValue;
                    item.Label = BaseValues.Where(n => n.Id == item.ParamValue).FirstOrDefault()?.Lable;
                }
            }

            // Only Data is filled; Code and Msg keep their defaults.
            res.Data = resAPPSkinStyleModel;
            return res;
        }

        /// <summary>
        /// Each key/value pair in ParamSettings becomes one setting row for data.StyleId and the
        /// caller's customer. All rows go to a single InsertEntity call, and its result becomes
        /// Data.
        /// </summary>
        public ResValueEntity<bool> SaveAPPSkinStyle(ReqSaveAPPSkinStyle data, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            ResValueEntity<bool> resEntity = new ResValueEntity<bool>();

            List<APPSkinStyleItem> styleItems
                = new StoreAPPSkinStyleDetailBLL().GetAPPSkinStyleItem(client.Data.CustomerId, 0).ToList();
            List<SkinParamSettingEntity> entities = new List<SkinParamSettingEntity>();
            foreach (var item in data.ParamSettings)
            {
                // Looks up the item by ParamKey to get its ParamId; the first match wins if keys
                // repeat.
                var styleItem = styleItems.Where(n => n.ParamKey == item.Key).FirstOrDefault();

                entities.Add(new SkinParamSettingEntity()
                {
                    ParamId = styleItem.ParamId,
                    ParamKey = styleItem.ParamKey,
                    ParamValue = item.Value,
                    CustomerId = client.Data.CustomerId,
                    StyleId = data.StyleId,
                    CreateDate = DateTime.Now,
                    DeleteMark = 0,
                    EnabledMark = 1
                });
            }

            resEntity.Data = new StoreSkinParamSettingBLL().InsertEntity(entities);
            resEntity.Msg = "操作成功！";

            return resEntity;
        }

        /// <summary>
        /// 增加小程序配色
        /// </summary>
        /// <param name="aPPSkinId"></param>
        /// <param name="Client"></param>
        public string InsertAppSkin(string aPPSkinId, RequestHead<ClientEntity> Client = null)
        {
            if (Client != null)
            {
                client = Client;
            }
            var skinBal = new CommonAPPSkinBLL();
            // An unknown skin id returns an empty string and writes nothing.
            var resStyle = skinBal.GetEntity(aPPSkinId);
            if (resStyle.IsEmpty())
            {
                return string.Empty;
            }
            // 通用外观
            if (resStyle.SystemMark == 1)
            {
                // A system skin is rewritten in memory as SystemMark 0 with UseMode 2.
                // CommonMethod.Create (with true) and then resStyle.Create() run before saving.
                // The id returned at the end is read from resStyle after these calls.
                resStyle.SystemMark = 0;
                resStyle.UseMode = 2;
                CommonMethod.Create(client.Data, ref resStyle, true);
                resStyle.Create();
            }
            // 复制
            var temResAPPSkins = new CommonAPPSkinDetailBLL().GetResAPPSkins(null, new
            {
                APPSkinId = aPPSkinId,
            }.ToJson()).ToList();
            // Collects the copies of every detail row of the source skin, which is still looked up
            // by the original aPPSkinId.
            var sourceResAPPSkins = new List<CommonAPPSkinDetailEntity>();

            foreach (var item in temResAPPSkins)
            {
                // Each detail is mapped into a fresh entity. The five value fields then have one
                // host name replaced with another; null fields stay null.
                CommonAPPSkinDetailEntity entityTarget = new CommonAPPSkinDetailEntity();
                CommonMethod.Mapper(item, ref entityTarget);
                // 全部使用新域名。
                entityTarget.SkinValue = entityTarget.SkinValue?.Replace("legacy-assets.oss.example", "img.shop.example");
                entityTarget.ValueA = entityTarget.ValueA?.Replace("legacy-assets.oss.example", "img.shop.example");
                entityTarget.ValueB = entityTarget.ValueB?.Replace("legacy-assets.oss.example", "img.shop.example");
                entityTarget.ValueC = entityTarget.ValueC?.Replace("legacy-assets.oss.example", "img.shop.example");
                entityTarget.ValueD = entityTarget.ValueD?.Replace("legacy-assets.oss.example", "img.shop.example");

                CommonMethod.Create(client.Data, ref entityTarget, false);
                // Clearing the detail id and pointing APPSkinId at resStyle makes each copy a new
                // row attached to the skin being saved.
                entityTarget.APPSkinDetailId = "";
                entityTarget.APPSkinId = resStyle.APPSkinId;

                // 签到档案
                if (entityTarget.ScenesId == "BrandInfo")
                {
                    var tmp = new StoreCommonConfigDetailBLL().GetEntity("E8022079-BB9A-43D4-9711-223A23691F74", "StoreSignBackGroundImg");
                    entityTarget.SkinValue = tmp?.ParameterValue;
                }
                sourceResAPPSkins.Add(entityTarget);
            }

            // The skin and all copied details are saved together in one SaveAPPSkinModel call,
            // with 1 as the third argument.
            skinBal.SaveAPPSkinModel(resStyle, sourceResAPPSkins, 1);

            return resStyle.APPSkinId;
        }

        /// <summary>
        /// SystemMark 0 only makes sure the skin has a complete style row and returns the same id.
        /// Any other value, including null, copies the skin with the current client and returns the
        /// copy's id.
        /// </summary>
        public string InsertAppStyle(string APPSkinId, int? SystemMark)
        {
            if (SystemMark == 0)
            {
                CommonAPPSkinDetailBLL commonDal = new CommonAPPSkinDetailBLL();

                var temResAPPSkins = commonDal.GetListByAPPSkinId(APPSkinId);
                // With no style row, a new one is created using the first enabled style and
                // "ThemeColor_YGT" as ValueA.
                if (!temResAPPSkins.Any(n => n.ScenesId == "APPSkinStyleInfo"))
                {
                    // 新增配色模块
                    APPSkinStyleEntity aPPSkinStyleEntity
                        = new StoreAPPSkinStyleBLL().GetList(new
                        {
                            EnabledMark = 1
                        }.ToJson()).FirstOrDefault();
                    CommonAPPSkinDetailEntity resSkinDetail = new CommonAPPSkinDetailEntity()
                    {
                        APPSkinId = APPSkinId,
                        ScenesId = "APPSkinStyleInfo",
                        EnabledMark = 1,
                        SkinValue = aPPSkinStyleEntity?.StyleId,
                        ValueA = "ThemeColor_YGT"
                    };
                    commonDal.SaveEntity(null, resSkinDetail);
                }
                else
                {
                    // An existing row is changed only in the fields that are empty: SkinValue
                    // falls back to the first enabled style and ValueA to "ThemeColor_YGT".
                    var resSkinDetail = temResAPPSkins.Where(n => n.ScenesId == "APPSkinStyleInfo").FirstOrDefault();
                    if (resSkinDetail.SkinValue.IsEmpty() || resSkinDetail.ValueA.IsEmpty())
                    {
                        if (resSkinDetail.SkinValue.IsEmpty())
                        {
                            APPSkinStyleEntity aPPSkinStyleEntity
                                = new StoreAPPSkinStyleBLL().GetList(new
                                {
                                    EnabledMark = 1
                                }.ToJson()).FirstOrDefault();
                            resSkinDetail.SkinValue = aPPSkinStyleEntity?.StyleId;
                        }
                        if (resSkinDetail.ValueA.IsEmpty())
                        {
                            resSkinDetail.ValueA = "ThemeColor_YGT";
                        }
                        // Passing the row's own APPSkinDetailId, rather than null as in the insert
                        // branch, saves the change onto the existing row.
                        commonDal.SaveEntity(resSkinDetail.APPSkinDetailId, resSkinDetail);
                    }
                }
            }
            else
            {
                return InsertAppSkin(APPSkinId, client);
            }

            return APPSkinId;
        }
    }
}
