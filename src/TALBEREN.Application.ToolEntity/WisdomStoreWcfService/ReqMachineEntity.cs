namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设备码查询
    /// </summary>
    public class ReqMachineEntity
    {
        /// <summary>
        /// 设备码
        /// </summary>
        public string MachineCode { get; set; }
    }
}
