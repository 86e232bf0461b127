// Stand-in for Learun.Util (Learun framework): Extensions, the object-to-object property copy.
using System;
using System.Linq;
using System.Reflection;

namespace Learun.Util
{
    /// <summary>
    /// 对象映射扩展
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>
        /// 把源对象的同名属性值复制到目标对象（只复制非 null 的值，类型须可赋值）
        /// </summary>
        /// <param name="source">源对象</param>
        /// <param name="target">目标对象</param>
        public static void Mapper<TTarget, TSource>(this TSource source, ref TTarget target)
        {
            if (source == null)
                return;
            if (target == null)
                target = Activator.CreateInstance<TTarget>();
            object boxed = target;
            var targetProps = boxed.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).ToList();
            foreach (var sp in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!sp.CanRead || sp.GetIndexParameters().Length > 0)
                    continue;
                var tp = targetProps.FirstOrDefault(p => p.Name == sp.Name)
                    ?? targetProps.FirstOrDefault(p => string.Equals(p.Name, sp.Name, StringComparison.OrdinalIgnoreCase));
                if (tp == null)
                    continue;
                var value = sp.GetValue(source, null);
                if (value == null)
                    continue;
                var targetType = Nullable.GetUnderlyingType(tp.PropertyType) ?? tp.PropertyType;
                if (tp.PropertyType.IsInstanceOfType(value) || targetType == value.GetType())
                {
                    tp.SetValue(boxed, value, null);
                }
            }
            target = (TTarget)boxed;
        }
    }
}
