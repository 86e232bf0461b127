using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolWcfService.Common;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// ConsumerService 用到的优惠券转换（第一版 TALBEREN_WebApi/.../Tools/ConvertMethod.cs 的同名成员；该文件的标签转换要价格机制
    /// 与商品分类体系才能编译，尚在构建之外；它加入构建时删去本部分）
    /// </summary>
    public static partial class ConvertMethodV2
    {
        /// <summary>
        /// 按会员标签过滤优惠券：包含标签（Type=1）中有该会员、或排除标签（Type=2）中没有该会员、或不限标签
        /// </summary>
        public static List<ResActivityCouponConfigModel> FilterConsumerTag(this IEnumerable<ResActivityCouponConfigModel> couponModels, string UniqueId, RequestHead<ClientEntity> Client = null)
        {
            var data = new List<ResActivityCouponConfigModel>();
            var userInfo = TjCommon.GetUser(Client);
            foreach (var node in couponModels ?? new List<ResActivityCouponConfigModel>())
            {
                node.ConsumerTagList = node.ConsumerTags.IsEmpty() ? new List<ConsumerTagModel>() : node.ConsumerTags.ToList<ConsumerTagModel>();
                var includeTag = node.ConsumerTagList.FirstOrDefault(t => t.Type == 1)?.Tags?.Select(t => t.Id).ToList();
                var excludeTag = node.ConsumerTagList.FirstOrDefault(t => t.Type == 2)?.Tags?.Select(t => t.Id).ToList();
                bool pass = !includeTag.IsNotEmptyList() && !excludeTag.IsNotEmptyList();
                if (includeTag.IsNotEmptyList())
                {
                    pass = new ConsumerTagMainBLL().GetConsumerMainPageList(new { CustomerId = userInfo.CustomerId, juicerTags = string.Join(",", includeTag) }.ToJson()).Any(t => t.OpenId == UniqueId);
                }
                if (excludeTag.IsNotEmptyList() && (pass || !includeTag.IsNotEmptyList()))
                {
                    pass = new ConsumerTagMainBLL().GetConsumerNoTagPageList(new { CustomerId = userInfo.CustomerId, juicerTags = string.Join(",", excludeTag) }.ToJson()).Any(t => t.OpenId == UniqueId);
                }
                if (pass)
                {
                    data.Add(node);
                }
            }
            return data;
        }

        /// <summary>
        /// 券名称与使用范围说明
        /// </summary>
        private static void Describe(ResActivityCouponConfigModel node, out string couponName, out string description)
        {
            couponName = node.DiscountType == 2 ? string.Format("满{0}可全额抵扣", node.ConditionMinAmount) :
                (node.DiscountType == 3 ? string.Format("满{0}元可享{1}折", node.ConditionMinAmount, node.Amount) : "");
            description = "仅限" + "成色（" + (node.PriceAddIds ?? "") + "）、" + "品类（" + (node.ProductCategoryIds ?? "") + "）" + "产品使用。";
        }

        /// <summary>
        /// 转换店长优惠券配置
        /// </summary>
        public static List<ActiveCouponConfigModel> ToActiveCouponConfigList(this List<ResActivityCouponConfigModel> source, RequestHead<ClientEntity> Client = null)
        {
            return source.Select(node =>
            {
                var item = new ActiveCouponConfigModel();
                node.Mapper(ref item);
                Describe(node, out string name, out string description);
                item.CouponName = name;
                item.Description = description;
                return item;
            }).ToList();
        }

        /// <summary>
        /// 转换会员优惠券
        /// </summary>
        public static List<ConsumerCouponConfigModel> ToConsumerCouponConfigList(this List<ResActivityCouponConfigModel> source, RequestHead<ClientEntity> Client = null)
        {
            return source.Select(node =>
            {
                var item = new ConsumerCouponConfigModel();
                node.Mapper(ref item);
                Describe(node, out string name, out string description);
                item.CouponName = name;
                item.Description = description;
                return item;
            }).ToList();
        }
    }
}
