using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    public partial class ResEntity
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }

        /// <summary>
        /// 初始化为请求成功
        /// </summary>
        public ResEntity Create()
        {
            Code = EnumCode.Success;
            Msg = "请求成功";
            return this;
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public ResEntity Error(RequestHead<ClientEntity> client)
        {
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }
    }

    public partial class ResEntity<T>
    {
        /// <summary>
        /// 耗时（毫秒）
        /// </summary>
        public string Costtime { get; set; }
    }
}
