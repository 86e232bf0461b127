namespace TALBEREN.Application.ToolEntity
{
    public partial class ClientEntity
    {
        /// <summary>
        /// 应用ID（31、32 为小程序）
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 钻石会员标志（2=授权普通会员购买）
        /// </summary>
        public int? PlusMark { get; set; }
    }
}
