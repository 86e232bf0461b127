using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设备图片记录查询
    /// </summary>
    public class ReqMachineImgLog
    {
        /// <summary>
        /// 分页参数（不传时取第1页100条，按创建时间倒序）
        /// </summary>
        public Pagination pagination { get; set; }
    }
}
