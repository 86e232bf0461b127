using System.Linq;
using System.Reflection;

namespace TALBEREN.Application.ToolWcfService
{
    public static partial class OwnDataConvertV2
    {
        /// <summary>
        /// 按运行时类型复制同名可读写属性（源为空或类型不可赋值的不复制）
        /// </summary>
        /// <param name="source">源对象</param>
        /// <param name="target">目标对象</param>
        public static void CopyProperties(object source, object target)
        {
            if (source == null || target == null)
                return;
            var targetProps = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
            foreach (var sp in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var tp = targetProps.FirstOrDefault(p => p.Name == sp.Name);
                var value = sp.GetValue(source, null);
                if (tp != null && value != null && tp.PropertyType.IsInstanceOfType(value))
                    tp.SetValue(target, value, null);
            }
        }
    }
}
