/*
 * Request from a store device that uploads scanned images: it names the machine and the customer,
 * gives the image category, and lists the image URLs.
 */
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设备扫描图片上传
    /// </summary>
    public class ReqScanUpload
    {
        public string MachineId { get; set; }

        public string CustomerId { get; set; }

        /// <summary>
        /// 图片分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 图片地址（一次最多9张）
        /// </summary>
        public List<string> ImgUrls { get; set; }
    }
}
