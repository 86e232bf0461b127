namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 有效标志查询条件
    /// </summary>
    public class gm<T>
    {
        public gm(T enabledMark)
        {
            EnabledMark = enabledMark;
        }

        /// <summary>
        /// 有效标志
        /// </summary>
        public T EnabledMark { get; set; }
    }
}
