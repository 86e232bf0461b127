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
        /// 把源对象的同名属性值复制到目标对象（只复制非 null 的值；类型不同时转换时间与文本、数值类型之间按值转换）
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
                else if (TryConvert(value, targetType, out object converted))
                {
                    tp.SetValue(boxed, converted, null);
                }
            }
            target = (TTarget)boxed;
        }

        /// <summary>
        /// 时间与文本、数值类型（double、decimal、int ...）之间的转换
        /// </summary>
        private static bool TryConvert(object value, Type targetType, out object converted)
        {
            converted = null;
            if (targetType == typeof(DateTime) && value is string text)
            {
                DateTime date;
                if (DateTime.TryParse(text, out date))
                    converted = date;
            }
            else if (targetType == typeof(string) && value is DateTime time)
            {
                converted = time.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else if (IsNumber(targetType) && IsNumber(value.GetType()))
            {
                converted = Convert.ChangeType(value, targetType);
            }
            return converted != null;
        }

        private static bool IsNumber(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return !type.IsEnum;
                default:
                    return false;
            }
        }
    }
}

namespace Learun.Util
{
    /// <summary>
    /// 对象映射扩展（输出新对象）
    /// </summary>
    public static class ExtensionsMapperOut
    {
        /// <summary>
        /// 新建目标对象并复制源对象的同名属性值
        /// </summary>
        public static void Mapper<TSource, TTarget>(this TSource source, out TTarget target) where TTarget : new()
        {
            target = new TTarget();
            Extensions.Mapper(source, ref target);
        }
    }
}
