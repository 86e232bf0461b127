namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResCustomerClerkModel
    {
        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string Nickname { get; set; }
    }
}
