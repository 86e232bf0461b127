namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 皮肤查询条件：按皮肤ID
    /// </summary>
    public class q<T>
    {
        /// <summary>
        /// 按皮肤ID查询
        /// </summary>
        public q(T aPPSkinId)
        {
            APPSkinId = aPPSkinId;
        }

        /// <summary>
        /// 皮肤ID
        /// </summary>
        public T APPSkinId { get; set; }
    }
}
