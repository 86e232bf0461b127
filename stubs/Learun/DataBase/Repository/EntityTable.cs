// Stand-in for Learun.DataBase.Repository (Learun framework): EntityTable, the SQLite table of an entity class
// ([Table] name, a column per simple read/write property, [Key] as primary key), made and widened on use.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Learun.DataBase.Repository
{
    /// <summary>
    /// 实体类对应的数据表
    /// </summary>
    public class EntityTable
    {
        private static readonly ConcurrentDictionary<Type, EntityTable> tables = new ConcurrentDictionary<Type, EntityTable>();

        /// <summary>
        /// 表名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 列（实体的简单类型读写属性）
        /// </summary>
        public IList<PropertyInfo> Columns { get; private set; }

        /// <summary>
        /// 主键属性（[Key]），没有时为 null
        /// </summary>
        public PropertyInfo Key { get; private set; }

        /// <summary>
        /// 主键是否为自增整数（值为 0 时由数据库生成）
        /// </summary>
        public bool IsIntegerKey
        {
            get { return Key != null && ColumnType(Key.PropertyType) == "INTEGER"; }
        }

        /// <summary>
        /// 取实体类的表
        /// </summary>
        public static EntityTable Of(Type type)
        {
            return tables.GetOrAdd(type, t => new EntityTable(t));
        }

        private EntityTable(Type type)
        {
            var table = type.GetCustomAttribute<TableAttribute>(true);
            Name = table != null ? table.Name : type.Name;
            Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                    && p.GetCustomAttribute<NotMappedAttribute>(true) == null
                    && ColumnType(p.PropertyType) != null)
                .ToList();
            Key = Columns.FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>(true) != null);
        }

        /// <summary>
        /// 取主键属性，实体没有 [Key] 时抛出异常
        /// </summary>
        public PropertyInfo RequireKey()
        {
            if (Key == null)
            {
                throw new InvalidOperationException("实体 " + Name + " 没有 [Key] 主键");
            }
            return Key;
        }

        /// <summary>
        /// 属性类型对应的 SQLite 列类型，不是简单类型时为 null
        /// </summary>
        public static string ColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum || type == typeof(bool) || type == typeof(byte) || type == typeof(sbyte)
                || type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint)
                || type == typeof(long) || type == typeof(ulong))
                return "INTEGER";
            // Mono.Data.Sqlite 把声明为 REAL 的列读成 Single（单精度），DOUBLE 读成 Double
            if (type == typeof(float) || type == typeof(double))
                return "DOUBLE";
            if (type == typeof(decimal))
                return "NUMERIC";
            if (type == typeof(string) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(char))
                return "TEXT";
            if (type == typeof(byte[]))
                return "BLOB";
            return null;
        }

        /// <summary>
        /// 加引号的标识符
        /// </summary>
        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static readonly object schemaLock = new object();

        /// <summary>
        /// 建表（不存在时），并补上实体新增的列
        /// </summary>
        public void Ensure(IDbConnection connection, IDbTransaction transaction)
        {
            if (!MissingColumns(connection, transaction).Any())
                return;
            lock (schemaLock)
            {
                var columnSql = Columns.Select(p => Quote(p.Name) + " " + ColumnType(p.PropertyType) + (p == Key ? " PRIMARY KEY" : ""));
                connection.Execute("CREATE TABLE IF NOT EXISTS " + Quote(Name) + " (" + string.Join(", ", columnSql) + ")", null, transaction);
                foreach (var column in MissingColumns(connection, transaction))
                {
                    connection.Execute("ALTER TABLE " + Quote(Name) + " ADD COLUMN " + Quote(column.Name) + " " + ColumnType(column.PropertyType), null, transaction);
                }
            }
        }

        /// <summary>
        /// 表中还没有的列（表不存在时为全部列）
        /// </summary>
        private List<PropertyInfo> MissingColumns(IDbConnection connection, IDbTransaction transaction)
        {
            var existing = new HashSet<string>(
                connection.Query("PRAGMA table_info(" + Quote(Name) + ")", null, transaction)
                    .Cast<IDictionary<string, object>>()
                    .Select(row => (string)row["name"]),
                StringComparer.OrdinalIgnoreCase);
            return Columns.Where(p => !existing.Contains(p.Name)).ToList();
        }
    }
}
