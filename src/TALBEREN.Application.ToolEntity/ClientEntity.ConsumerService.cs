namespace TALBEREN.Application.ToolEntity
{
    public partial class ClientEntity
    {
        /// <summary>
        /// 应用ID（31、32 为小程序）
        /// </summary>
        public string AppId { get; set; }
    }
}
