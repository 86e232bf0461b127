/*
 * One stored image record from a device: the machine and customer it came from, the image category
 * and URL, and the creation time.
 */
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设备图片记录
    /// </summary>
    public class ResMachineImgLog
    {
        public string MachineImgLogId { get; set; }

        public int? CategoryId { get; set; }

        public string ImgUrl { get; set; }

        public string MachineId { get; set; }

        public string CustomerId { get; set; }

        public DateTime? CreateDate { get; set; }
    }
}
