using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果（单值数据）
    /// </summary>
    public partial class ResValueEntity<T>
    {
        /// <summary>
        /// 返回值
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// 初始化为请求成功
        /// </summary>
        public ResValueEntity<T> Create()
        {
            Code = EnumCode.Success;
            Msg = "请求成功";
            return this;
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public ResValueEntity<T> Error(RequestHead<ClientEntity> client)
        {
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }
    }
}
