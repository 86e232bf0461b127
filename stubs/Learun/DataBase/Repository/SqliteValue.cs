// Stand-in for Learun.DataBase.Repository (Learun framework): SqliteValue, how values go into SQLite and come back
// (DateTime as "yyyy-MM-dd HH:mm:ss.fff" text, Guid as text, bool as 0/1, decimal as a number) with Dapper type handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Learun.DataBase.Repository
{
    /// <summary>
    /// SQLite 的值转换
    /// </summary>
    public static class SqliteValue
    {
        /// <summary>
        /// 日期的保存格式（文本比较与排序即时间先后）
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static readonly object registerLock = new object();
        private static bool registered;

        /// <summary>
        /// 注册 Dapper 的类型转换（一次）
        /// </summary>
        public static void RegisterTypeHandlers()
        {
            lock (registerLock)
            {
                if (registered)
                    return;
                SqlMapper.AddTypeHandler(new DateTimeHandler());
                SqlMapper.AddTypeHandler(new GuidHandler());
                SqlMapper.AddTypeHandler(new DecimalHandler());
                SqlMapper.AddTypeHandler(new BoolHandler());
                registered = true;
            }
        }

        /// <summary>
        /// 转成写入 SQLite 的值
        /// </summary>
        public static object ToDb(object value)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (value is DateTime)
                return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is Guid)
                return value.ToString();
            if (value is bool)
                return (bool)value ? 1L : 0L;
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is decimal)
                return (double)(decimal)value;
            if (value is char)
                return value.ToString();
            return value;
        }

        /// <summary>
        /// 参数对象（匿名对象、字典或 DynamicParameters）转成 Dapper 参数，值按 SQLite 转换
        /// </summary>
        public static object ToParameters(object dbParameter)
        {
            if (dbParameter == null || dbParameter is DynamicParameters)
                return dbParameter;
            var parameters = new DynamicParameters();
            var dictionary = dbParameter as IDictionary<string, object>;
            if (dictionary != null)
            {
                foreach (var pair in dictionary)
                {
                    parameters.Add(pair.Key, ParameterValue(pair.Value));
                }
                return parameters;
            }
            foreach (var property in dbParameter.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    parameters.Add(property.Name, ParameterValue(property.GetValue(dbParameter, null)));
                }
            }
            return parameters;
        }

        private static object ParameterValue(object value)
        {
            //集合（IN @Ids）按元素转换，由 Dapper 展开
            if (value is IEnumerable && !(value is string) && !(value is byte[]))
            {
                return ((IEnumerable)value).Cast<object>().Select(ToDb).ToList();
            }
            var converted = ToDb(value);
            return converted is DBNull ? null : converted;
        }

        /// <summary>
        /// 文本或数值转日期
        /// </summary>
        public static DateTime ParseDate(object value)
        {
            if (value is DateTime)
                return (DateTime)value;
            var text = value as string;
            if (text != null)
            {
                DateTime result;
                if (DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    return result;
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        private class DateTimeHandler : SqlMapper.TypeHandler<DateTime>
        {
            public override DateTime Parse(object value)
            {
                return ParseDate(value);
            }

            public override void SetValue(IDbDataParameter parameter, DateTime value)
            {
                parameter.DbType = DbType.String;
                parameter.Value = ToDb(value);
            }
        }

        private class GuidHandler : SqlMapper.TypeHandler<Guid>
        {
            public override Guid Parse(object value)
            {
                if (value is Guid)
                    return (Guid)value;
                if (value is byte[])
                    return new Guid((byte[])value);
                return Guid.Parse(value.ToString());
            }

            public override void SetValue(IDbDataParameter parameter, Guid value)
            {
                parameter.DbType = DbType.String;
                parameter.Value = value.ToString();
            }
        }

        private class DecimalHandler : SqlMapper.TypeHandler<decimal>
        {
            public override decimal Parse(object value)
            {
                if (value is decimal)
                    return (decimal)value;
                if (value is string)
                    return decimal.Parse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture);
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }

            public override void SetValue(IDbDataParameter parameter, decimal value)
            {
                parameter.DbType = DbType.Double;
                parameter.Value = (double)value;
            }
        }

        private class BoolHandler : SqlMapper.TypeHandler<bool>
        {
            public override bool Parse(object value)
            {
                if (value is bool)
                    return (bool)value;
                var text = value as string;
                if (text != null)
                    return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }

            public override void SetValue(IDbDataParameter parameter, bool value)
            {
                parameter.DbType = DbType.Int64;
                parameter.Value = value ? 1L : 0L;
            }
        }
    }
}
