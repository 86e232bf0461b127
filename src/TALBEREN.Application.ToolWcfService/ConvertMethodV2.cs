/*
 * Extension helpers that turn activity coupon records into the models the tool service returns.
 * FilterConsumerTag keeps only the coupons whose consumer tag rules admit a given user id. The
 * ResTo… methods copy a source object with Mapper and then use reflection to split its
 * comma-separated id fields into lists. The private ToTagModel turns price-add or category id
 * strings into id/name pairs through the price and category lookups. ResToCouponMainConfigModel
 * and the two config-list converters use those names to build each coupon's display name and usage
 * text.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Coupon conversion extensions that share no state between calls.
    /// </summary>
    public static class ConvertMethodV2
    {
        public static List<string> BaseTagColorList = new List<string>();

        //过滤客户标签
        public static List<ResActivityCouponConfigModel> FilterConsumerTag(this IEnumerable<ResActivityCouponConfigModel> couponModels, string UniqueId, RequestHead<ClientEntity> Client = null)
        {
            var data = new List<ResActivityCouponConfigModel>();
            var item = new ResActivityCouponConfigModel();
            // The user's CustomerId scopes both consumer lookups below, so the same call context
            // must be passed for every coupon.
            var userInfo = TjCommon.GetUser(Client);
            foreach (var node in couponModels)
            {
                // Overwrites ConsumerTagList on the caller's coupon object itself; only the copies
                // made later go into the result list.
                node.ConsumerTagList = node.ConsumerTags.ToString().ToList<ConsumerTagModel>();
                // Only the first tag group of Type 1 counts as the include list and the first of
                // Type 2 as the exclude list; later groups of the same type are ignored.
                var includeTag = node.ConsumerTagList?.FirstOrDefault(t => t.Type == 1)?.Tags.Select(t => t.Id).ToList();
                var excludeTag = node.ConsumerTagList?.FirstOrDefault(t => t.Type == 2)?.Tags.Select(t => t.Id).ToList();
                var includeBool = false;

                var includeIds = new List<string>();
                if (includeTag.IsNotEmptyList())
                {
                    // The fixed id is checked in both upper and lower case because the stored tag
                    // text is not normalised.
                    if (includeTag.Contains("02FFA261-A121-46CF-BB92-550FB3FF2FED") || includeTag.Contains("02ffa261-a121-46cf-bb92-550fb3ff2fed")) /// 只包含全部会员时
                    {
                        includeBool = true;
                    }
                    else
                    {
                        // Asks for the OpenIds of this customer's consumers matching the include
                        // tags, passed as one comma-joined string.
                        includeIds = new ConsumerTagMainBLL().GetConsumerMainPageList(new
                        {
                            CustomerId = userInfo.CustomerId,
                            juicerTags = String.Join(",", includeTag)
                        }.ToJson()).Select(t => t.OpenId).ToList();
                    }
                }
               

                var excludeIds = new List<string>();
                // When includeBool is set the coupon already passes, so the exclude lookup is
                // skipped entirely.
                if (excludeTag.IsNotEmptyList() && !includeBool)
                {
                    // Gets the OpenIds returned by the no-tag query for the exclude tags; a user
                    // in this list also passes the check below.
                    excludeIds = new ConsumerTagMainBLL().GetConsumerNoTagPageList(new
                    {
                        CustomerId = userInfo.CustomerId,
                        juicerTags = String.Join(",", excludeTag)
                    }.ToJson()).Select(t => t.OpenId).ToList();
                }

                // A coupon is kept if the user id is in either id list or the fixed include tag
                // matched. Example: includeIds = [u1], excludeIds = [], UniqueId = u1 gives a kept
                // coupon.
                if ((includeIds.Contains(UniqueId) || excludeIds.Contains(UniqueId)) || includeBool)
                {
                    // Each kept coupon is copied into a new object so the returned list does not
                    // hold the input instances.
                    item = new ResActivityCouponConfigModel();
                    node.Mapper<ResActivityCouponConfigModel, ResActivityCouponConfigModel>(ref item);
                    data.Add(item);
                }
                
            }
            return data;
        }
        //转换优惠劵主表
        public static void ResToActivityCouponMainModel<T>(this T source, ref ResActivityCouponMainModel result, RequestHead<ClientEntity> Client = null, bool IsRole = false)
        {
            // The plain property copy always runs, even when IsRole is false or source is empty.
            source.Mapper<ResActivityCouponMainModel, T>(ref result);
            if (!IsRole || source.IsEmpty())
            {
                return;
            }
            // Reflection picks the string-encoded fields by property name, so T may be any type
            // that has some or none of these properties.
            foreach (var prop in source.GetType().GetProperties())
            {
                var propValue = prop.GetValue(source, null);
                if (!propValue.IsEmpty())
                {
                    if (prop.Name == "PriceAddIds")
                    {
                        // Example: "a,b" gives ["a","b"]; ids are not checked or deduplicated.
                        result.PriceAddIdList = propValue.ToString().Split(',').ToList();
                    }

                    if (prop.Name == "ProductCategoryIds")
                    {
                        result.ProductCategoryIdList = propValue.ToString().Split(',').ToList();
                    }

                    if (prop.Name == "ConsumerTags")
                    {
                        result.ConsumerTagList = propValue.ToString().ToList<ConsumerTagModel>();
                    }

                    if (prop.Name == "ConditionValue")
                    {
                        result.ConditionValues = propValue.ToString().Split(',').ToList();
                    }
                }
            }
        }

        //转换优惠券配置表
        public static void ResToCouponMainConfigModel<T>(this T source, ref ResActivityCouponConfigModel result, RequestHead<ClientEntity> Client = null, bool IsRole = false)
        {
            // Unlike the main-model converter, this continues even for an empty source, and
            // CouponName and Description are set only when IsRole is true.
            source.Mapper<ResActivityCouponConfigModel, T>(ref result);
            if (!IsRole)
            {
                return;
            }
            var type = source.GetType();
            var priceAddIds = new List<TagModel>();
            var ProductCategoryIds = new List<TagModel>();
            foreach (var prop in type.GetProperties())
            {
                var propValue = prop.GetValue(source, null);
                if (!propValue.IsEmpty())
                {
                    if (prop.Name == "PriceAddIds")
                    {
                        // The price-add list comes from the lookup rather than the raw text, so it
                        // holds only ids that were found, in lower case, plus any placeholder id
                        // ToTagModel adds.
                        priceAddIds = propValue.ToString().ToTagModel(1, Client);
                        result.PriceAddIdList = priceAddIds.Select(t => t.Id).ToList();
                    }

                    if (prop.Name == "ProductCategoryIds")
                    {
                        ProductCategoryIds = propValue.ToString().ToTagModel(2, Client);
                        // Category ids are split from the raw text, while the resolved names are
                        // kept only for the description.
                        result.ProductCategoryIdList = propValue.ToString().Split(',').ToList();
                    }

                    if (prop.Name == "ConsumerTags")
                    {
                        result.ConsumerTagList = propValue.ToString().ToList<ConsumerTagModel>();
                    }

                    if (prop.Name == "ConditionValue")
                    {
                        result.ConditionValues = propValue.ToString().Split(',').ToList();
                    }
                }
            }

            // Example: DiscountType 3, ConditionMinAmount 100, Amount 8 gives "满100元可享8折";
            // DiscountType 2 gives "满100可全额抵扣"; any other type gives an empty name.
            result.CouponName = (result.DiscountType == 2 ? string.Format("满{0}可全额抵扣", result.ConditionMinAmount) :
                (result.DiscountType == 3 ? string.Format("满{0}元可享{1}折", result.ConditionMinAmount, result.Amount) : "")) + "";
            // Price-add tags without a Value are skipped, which drops the id-only placeholder from
            // ToTagModel. When neither field was set, the result is "仅限成色（）、品类（）产品使用。".
            result.Description = "仅限" + "成色（" + string.Join("、", priceAddIds.Where(t => t.Value.IsNotEmpty()).Select(t => t.Value)) + "）、" +
                "品类（" + string.Join("、", ProductCategoryIds.Select(t => t.Value)) + "）" + "产品使用。";
        }

        //转换标签
        private static List<TagModel> ToTagModel(this string obj, int type, RequestHead<ClientEntity> Client = null)
        {
            // Any type other than 1 or 2 falls through the switch and returns an empty list.
            var userInfo = TjCommon.GetUser(Client);
            var data = new List<TagModel>();
            switch (type)
            {
                //成色
                case 1:
                    var Createdata = obj;
                    //取消4个9分类
                    if (new ZJCommonInfo(Client).GetCustomerRoleMark(new ReqCustomerRole() { ChannelId = "Four9ToThree9Mark" }).Data.ToBool())
                    {
                        var is4To3 = false;

                        // The Contains checks use the original casing, while the replacements run
                        // on the lowercased text.
                        if (Createdata.Contains("317be886-9185-4d69-91f2-eb27de00bd44"))
                        {
                            // Removes the second id when the first is already present; collapsing
                            // ",," rejoins the neighbours, so "x,second,y" becomes "x,y".
                            Createdata = Createdata.ToLower().Replace("ab71decb-957c-472f-a16a-99bc3a07b641", "").Replace(",,", ",");
                            is4To3 = true;
                        }
                        else if (Createdata.Contains("ab71decb-957c-472f-a16a-99bc3a07b641"))
                        {
                            // Swaps the second id for the first so the lookup sees only the first
                            // id.
                            Createdata = Createdata.ToLower().Replace("ab71decb-957c-472f-a16a-99bc3a07b641", "317be886-9185-4d69-91f2-eb27de00bd44");
                            is4To3 = true;
                        }

                        data = new PriceMechanismCenter().GetCommonV2PriceAddList(Createdata.Split(',').ToList())
                        .Select(t => new TagModel()
                        {
                            Id = t.BuyCategoryId.ToLower(),
                            Value = t.BuyCategoryName
                        }).ToList();
                        // Adds the removed or swapped id back as a tag with no Value, so its id
                        // still appears in id lists but not in the joined names.
                        if (is4To3)
                        {
                            data.Add(new TagModel()
                            {
                                Id = "ab71decb-957c-472f-a16a-99bc3a07b641"
                            });
                        }
                    }
                    else
                    {
                        data = new PriceMechanismCenter().GetCommonV2PriceAddList(Createdata.Split(',').ToList())
                            .Select(t => new TagModel()
                            {
                                Id = t.BuyCategoryId.ToLower(),
                                Value = t.BuyCategoryName
                            }).ToList();
                    }
                    break;
                //品类ID
                case 2:
                    // Matching against this list is exact and case-sensitive, so category ids must
                    // have the same casing as the category list.
                    var PriceAddIds = obj.Split(',').ToList();
                    // Every category for the client is fetched and then filtered in memory;
                    // returned ids are upper-cased.
                    data = new ZJDataInfoV2(null).GetIndexCategoryList(Client).Where(t => PriceAddIds.Contains(t.CategoryId)).Select(t => new TagModel()
                    {
                        Id = t.CategoryId.ToUpper(),
                        Value = t.CategoryName
                    }).ToList();
                    break;
            }
            return data;
        }

        //转换店长优惠劵配置表
        public static List<ActiveCouponConfigModel> ToActiveCouponConfigList(this List<ResActivityCouponConfigModel> source, RequestHead<ClientEntity> Client = null)
        {
            var data = new List<ActiveCouponConfigModel>();
            var item = new ActiveCouponConfigModel();
            // Each coupon triggers its own price-add and category lookups through ToTagModel.
            foreach (var node in source)
            {
                item = new ActiveCouponConfigModel();
                node.Mapper<ActiveCouponConfigModel, ResActivityCouponConfigModel>(ref item);
                // ToString is called directly on PriceAddIds and ProductCategoryIds, so both must
                // be set on every coupon.
                var priceAddIds = node.PriceAddIds.ToString().ToTagModel(1, Client);
                var ProductCategoryIds = node.ProductCategoryIds.ToString().ToTagModel(2, Client);
                // Same naming rule as ResToCouponMainConfigModel, but read from the mapped item,
                // so those fields must map across by name.
                item.CouponName = (item.DiscountType == 2 ? string.Format("满{0}可全额抵扣", item.ConditionMinAmount) :
                    (item.DiscountType == 3 ? string.Format("满{0}元可享{1}折", item.ConditionMinAmount, item.Amount) : "")) + "";
                item.Description = "仅限" + "成色（" + string.Join("、", priceAddIds.Where(t => t.Value.IsNotEmpty()).Select(t => t.Value)) + "）、" +
                    "品类（" + string.Join("、", ProductCategoryIds.Select(t => t.Value)) + "）" + "产品使用。";
                data.Add(item);
            }
            return data;
        }

        //转换消费者优惠劵配置表
        public static List<ConsumerCouponConfigModel> ToConsumerCouponConfigList(this List<ResActivityCouponConfigModel> source, RequestHead<ClientEntity> Client = null)
        {
            var data = new List<ConsumerCouponConfigModel>();
            var item = new ConsumerCouponConfigModel();
            foreach (var node in source)
            {
                // Same steps as ToActiveCouponConfigList, producing the consumer-facing model type
                // instead.
                item = new ConsumerCouponConfigModel();
                node.Mapper<ConsumerCouponConfigModel, ResActivityCouponConfigModel>(ref item);
                var priceAddIds = node.PriceAddIds.ToString().ToTagModel(1, Client);
                var ProductCategoryIds = node.ProductCategoryIds.ToString().ToTagModel(2, Client);
                item.CouponName = (item.DiscountType == 2 ? string.Format("满{0}可全额抵扣", item.ConditionMinAmount) :
                    (item.DiscountType == 3 ? string.Format("满{0}元可享{1}折", item.ConditionMinAmount, item.Amount) : "")) + "";
                // The description rule matches the other converters: nameless price-add tags are
                // skipped and empty lookups leave empty brackets.
                item.Description = "仅限" + "成色（" + string.Join("、", priceAddIds.Where(t => t.Value.IsNotEmpty()).Select(t => t.Value)) + "）、" +
                    "品类（" + string.Join("、", ProductCategoryIds.Select(t => t.Value)) + "）" + "产品使用。";
                data.Add(item);
            }
            return data;
        }
    }
}
