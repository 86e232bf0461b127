/*
 * Defines the response envelopes: a code-and-message result and a generic one that also carries
 * Data. Create marks success and may fill Data with an empty model, while Error copies whatever
 * Code and Msg a request header carries; both return the same instance for chaining.
 */
using Learun.Util;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public partial class ResEntity
    {
        /// <summary>
        /// 返回码（0 成功）
        /// </summary>
        public EnumCode Code { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string Msg { get; set; }

    }

    /// <summary>
    /// 接口返回结果（带对象数据）
    /// </summary>
    public partial class ResEntity<T>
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
        /// 初始化为请求成功；数据为单个模型（非集合）时建好空模型，供调用方逐项填写
        /// </summary>
        public ResEntity<T> Create()
        {
            // Success is set unconditionally, so calling Create after Error overwrites the error
            // result.
            Code = EnumCode.Success;
            Msg = "请求成功";
            var type = typeof(T);
            // Data is only built when still null and T is a concrete non-string, non-collection
            // class with a public parameterless constructor; e.g. List<X> stays null, a plain
            // model gets an empty instance.
            if (Data == null && type.IsClass && !type.IsAbstract && type != typeof(string)
                && !typeof(System.Collections.IEnumerable).IsAssignableFrom(type) && type.GetConstructor(System.Type.EmptyTypes) != null)
            {
                Data = (T)System.Activator.CreateInstance(type);
            }
            return this;
        }

        /// <summary>
        /// 成功返回（指定数据类型的写法）
        /// </summary>
        public ResEntity<T> Create<TData>()
        {
            // TData is ignored; this behaves exactly like Create().
            return Create();
        }

        /// <summary>
        /// 取请求头校验的结果码和信息
        /// </summary>
        public ResEntity<T> Error(RequestHead<ClientEntity> client)
        {
            Code = client.Code;
            Msg = client.Msg;
            return this;
        }

    }
}
