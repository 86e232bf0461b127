using Learun.Util;
using System.Linq;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 转换方法V2（门店客户服务用到的部分：抄自第一次提交的
    /// TALBEREN_WebApi/Raldatia.Application.Base/Raldatia.Application.Base/00-ToolWcfService/Tools/ConvertMethod.cs，尚未编入）
    /// </summary>
    public static partial class ConvertMethodV2
    {
        public static void ResToActivityCouponMainModel<T>(this T source, ref ResActivityCouponMainModel result, RequestHead<ClientEntity> Client = null, bool IsRole = false)
        {
            source.Mapper(ref result);
            if (!IsRole || source.IsEmpty())
            {
                return;
            }
            foreach (var prop in source.GetType().GetProperties())
            {
                var propValue = prop.GetValue(source, null);
                if (!propValue.IsEmpty())
                {
                    if (prop.Name == "PriceAddIds")
                    {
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
    }
}
