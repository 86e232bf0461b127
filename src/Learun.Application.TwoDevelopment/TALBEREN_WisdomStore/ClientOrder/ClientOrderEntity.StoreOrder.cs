using System;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 上级客户ID
        /// </summary>
        public string ParentCustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 顾问名称
        /// </summary>
        public string CustomerClerkName { get; set; }
        /// <summary>
        /// 顾客名称
        /// </summary>
        public string ConsumerMainName { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// 省
        /// </summary>
        public string AcceptProvince { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string AcceptCity { get; set; }
        /// <summary>
        /// 区县
        /// </summary>
        public string AcceptCounty { get; set; }
        /// <summary>
        /// 街道
        /// </summary>
        public string AcceptStreet { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string AcceptAddress { get; set; }
    }
}
