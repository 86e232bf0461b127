// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the date text and the creator fields.
namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
        /// <summary>
        /// 日期转字符串（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string DateToString(System.DateTime? date)
        {
            return date?.ToString("yyyy-MM-dd HH:mm:ss") ?? "";
        }

        /// <summary>
        /// 新增实体时填写创建人、创建时间（isKey 为真时生成主键）
        /// </summary>
        public static void Create<TUser, TEntity>(TUser user, ref TEntity entity, bool isKey = false)
        {
            var create = user?.GetType().GetMethod("Create");
            if (create != null && create.IsGenericMethodDefinition)
            {
                object[] args = { entity, isKey };
                create.MakeGenericMethod(typeof(TEntity)).Invoke(user, args);
                entity = (TEntity)args[0];
            }
        }
    }
}
