/*
 * Adds a generic Error overload that ignores TData and copies the header check result through the
 * plain Error.
 */
namespace TALBEREN.Application.ToolEntity
{
    public partial class ResEntity<T>
    {
        /// <summary>
        /// 校验未通过：带出校验结果（TData 为返回数据的类型）
        /// </summary>
        public ResEntity<T> Error<TData>(RequestHead<ClientEntity> client)
        {
            return Error(client);
        }
    }
}
