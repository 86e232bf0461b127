/*
 * Lets a list result stand wherever a ResEntity<T> is expected by copying its fields into a new
 * object; a null list converts to null.
 */
namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口返回结果（列表数据）：作为对象结果
    /// </summary>
    public partial class ResListEntity<T>
    {
        /// <summary>
        /// 列表结果作为对象结果
        /// </summary>
        public static implicit operator ResEntity<T>(ResListEntity<T> list)
        {
            return list == null ? null : new ResEntity<T> { Code = list.Code, Msg = list.Msg, Data = list.Data, RecordCount = list.RecordCount, Costtime = list.Costtime };
        }
    }
}
