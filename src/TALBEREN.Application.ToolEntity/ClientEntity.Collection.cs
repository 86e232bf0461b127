namespace TALBEREN.Application.ToolEntity
{
    public partial class ClientEntity
    {
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }
    }
}
