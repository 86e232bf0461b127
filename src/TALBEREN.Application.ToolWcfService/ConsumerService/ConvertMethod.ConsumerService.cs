using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;
using Learun.Util;
using Learun.Util.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// ConsumerService 用到的转换（第一版 ____/_____JBH.Application.ToolWcfService/ConvertMethod.cs 的同名成员；
    /// 该文件要整个商品与价格体系才能编译，尚在构建之外；它加入构建时删去本部分）
    /// </summary>
    public static partial class ConvertMethod
    {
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
                CommonMethod.Mapper(item, ref t); if (!string.IsNullOrWhiteSpace(item.Tags))
                {
                    t.Tags = item.Tags.Split(',');
                }
                retData.Add(t);
            }
            return retData;
        }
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

        public static List<string> BaseTagColorList = new List<string>();
        public static List<string> GetBaseColorList()
        {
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
            if (!BaseTagColorList.IsNotEmptyList())
            {
                GetBaseColorList();
            }
            List<NormalTag> ResData = new List<NormalTag>();
            tagNames.Sort();
            NormalTag tempData = new NormalTag();
            for (int i = 0; i < tagNames.Count; i++)
            {
                tempData.TagName = tagNames[i];
                tempData.FontColor = BaseTagColorList[i % 10];
                ResData.Add(tempData);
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
            var HasColor = consumerTagColorList.IsNotEmptyList();
            foreach (var item in consumerMainModels)
            {
                if (item.TagMainName.IsNotEmpty())
                {
                    item.Tags = item.TagMainName.Split(',');
                    if (HasColor)
                    {
                        item.TagColorList = consumerTagColorList.Where(t => item.Tags.Contains(t.TagName)).ToList();
                    }
                }
                retData.Add(item);

            }
            return retData;

        }

        public static List<ResFeedbackCategoryList> ConvertFeedbackCategoryList(this IEnumerable<FeedbackCategoryEntity> levelCategoryEntities, IEnumerable<FeedbackCategoryEntity> feedbackCategories)
        {
            var resFeedbackCategoryLists = new List<ResFeedbackCategoryList>();
            ResFeedbackCategoryList resFeedbackCategoryLists1 = new ResFeedbackCategoryList();
            foreach (var item in levelCategoryEntities)
            {
                resFeedbackCategoryLists1 = new ResFeedbackCategoryList();
                CommonMethod.Mapper(item, ref resFeedbackCategoryLists1);
                var currentCategories=feedbackCategories.Where(t => t.ParentId == item.FeedbackCategoryId).OrderBy(t => t.SortCode);

                if (currentCategories.IsNotEmptyList())
                {
                    resFeedbackCategoryLists1.FeedbackCategoryModels = currentCategories.ConvertFeedbackCategoryList(feedbackCategories);
                }
                resFeedbackCategoryLists.Add(resFeedbackCategoryLists1);
            }
            return resFeedbackCategoryLists;
        }

    }
}
