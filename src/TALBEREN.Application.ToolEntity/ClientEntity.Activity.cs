/*
 * Adds the logged-in store's postal address and contact person to ClientEntity, for use as an
 * activity prize address.
 */
namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 当前登录的门店：门店地址与联系人（活动领奖地址）
    /// </summary>
    public partial class ClientEntity
    {
        /// <summary>
        /// Province, City, County and Address together make up the address.
        /// </summary>
        public string Province { get; set; }

        public string City { get; set; }

        public string County { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string Mobile { get; set; }
    }
}
