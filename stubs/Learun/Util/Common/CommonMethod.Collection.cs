// Stand-in for Learun.Util.Common (the company's common library): CommonMethod, members that CollectionService calls.
namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 对象映射：把源对象的同名属性值复制到目标对象（类型参数先目标后源，如 Mapper&lt;目标, 源&gt;(源, ref 目标)）
        /// </summary>
        public static void Mapper<TTarget, TSource>(TSource source, ref TTarget target)
        {
            Extensions.Mapper(source, ref target);
        }

        /// <summary>
        /// 客户端应用编号转为采集数据的应用编号（21 微金 → 11，22 足金 → 12；其余不变）
        /// </summary>
        /// <param name="clientAppId">请求头 AppId</param>
        /// <param name="appId">采集数据应用编号</param>
        public static void ConvertToAppId(string clientAppId, ref int? appId)
        {
            switch (clientAppId)
            {
                case "21":
                    appId = 11;
                    break;
                case "22":
                    appId = 12;
                    break;
            }
        }
    }
}
