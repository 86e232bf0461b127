namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 系统会员标签
    /// </summary>
    public static class EnumSysConsumerTag
    {
        /// <summary>
        /// 未打标签
        /// </summary>
        public const string UnmarkedTag = "SYS-UNMARKED";
    }
}
