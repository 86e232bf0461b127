namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 活动频道分类
    /// </summary>
    public enum CategoryEnums
    {
        /// <summary>
        /// 总部活动
        /// </summary>
        Activity = 1,

        /// <summary>
        /// 门店自定义（广告）
        /// </summary>
        Advert = 11
    }
}
