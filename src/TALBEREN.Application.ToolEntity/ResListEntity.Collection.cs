namespace TALBEREN.Application.ToolEntity
{
    public partial class ResListEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }
    }
}
