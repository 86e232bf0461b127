using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果（列表数据）
    /// </summary>
    public partial class ResListEntity<T>
    {
        /// <summary>
        /// 返回码（0 成功）
        /// </summary>
        public EnumCode Code { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// 记录数
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 初始化为请求成功
        /// </summary>
        public ResListEntity<T> Create()
        {
            // Unlike ResEntity<T>.Create, this never builds Data; Data and RecordCount stay as the
            // caller left them.
            Code = EnumCode.Success;
            Msg = "请求成功";
            return this;
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public ResListEntity<T> Error(RequestHead<ClientEntity> client)
        {
            // Only Code and Msg are copied from the request head; Data and RecordCount keep their
            // current values.
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }
    }
}
