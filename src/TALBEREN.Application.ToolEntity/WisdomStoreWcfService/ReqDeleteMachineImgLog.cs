namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 删除设备图片记录
    /// </summary>
    public class ReqDeleteMachineImgLog
    {
        /// <summary>
        /// 记录ID，多个以逗号分隔
        /// </summary>
        public string MachineImgLogIds { get; set; }
    }
}
