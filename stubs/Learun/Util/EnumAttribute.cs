// Stand-in for Learun.Util (Learun framework): EnumAttribute, the [Description] of enum values.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Learun.Util
{
    /// <summary>
    /// 枚举特性
    /// </summary>
    public class EnumAttribute
    {
        /// <summary>
        /// 取枚举值的 Description，没有时为其名称
        /// </summary>
        /// <param name="value">枚举值</param>
        public static string GetDescription(Enum value)
        {
            if (value == null)
                return string.Empty;
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            if (field == null)
                return name;
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? name : attribute.Description;
        }
    }
}
