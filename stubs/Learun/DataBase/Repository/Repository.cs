// Stand-in for Learun.DataBase.Repository (Learun framework, over SQL Server by Entity Framework): Repository,
// here over one SQLite file through Mono.Data.Sqlite and Dapper. Conditions are applied to the rows in memory.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Dapper;
using Learun.Util;
using Mono.Data.Sqlite;

namespace Learun.DataBase.Repository
{
    /// <summary>
    /// 定义仓储模型中的数据标准操作
    /// </summary>
    public class Repository : IRepository
    {
        private readonly string databaseFile;
        private SqliteConnection transConnection;
        private SqliteTransaction transaction;

        static Repository()
        {
            SqliteValue.RegisterTypeHandlers();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="databaseFile">数据库文件的完整路径</param>
        public Repository(string databaseFile)
        {
            this.databaseFile = databaseFile;
        }

        #region 连接
        private SqliteConnection OpenConnection()
        {
            string folder = Path.GetDirectoryName(databaseFile);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            var connection = new SqliteConnection("Data Source=" + databaseFile + ";Version=3;");
            connection.Open();
            connection.Execute("PRAGMA busy_timeout = 10000");
            return connection;
        }

        /// <summary>
        /// 在事务的连接上执行，没有事务时在一个新连接上执行
        /// </summary>
        private TResult Run<TResult>(Func<IDbConnection, IDbTransaction, TResult> work)
        {
            if (transaction != null)
            {
                return work(transConnection, transaction);
            }
            using (var connection = OpenConnection())
            {
                return work(connection, null);
            }
        }

        /// <summary>
        /// 在一个事务中执行（已在事务中时用该事务）
        /// </summary>
        private TResult RunInTransaction<TResult>(Func<IDbConnection, IDbTransaction, TResult> work)
        {
            if (transaction != null)
            {
                return work(transConnection, transaction);
            }
            using (var connection = OpenConnection())
            using (var trans = connection.BeginTransaction())
            {
                var result = work(connection, trans);
                trans.Commit();
                return result;
            }
        }

        private static EntityTable Table<T>(IDbConnection connection, IDbTransaction trans)
        {
            var table = EntityTable.Of(typeof(T));
            table.Ensure(connection, trans);
            return table;
        }

        /// <summary>
        /// 实体类（有 [Table]）的表先建好，以便原生 SQL 查询
        /// </summary>
        private static void EnsureIfEntity<T>(IDbConnection connection, IDbTransaction trans)
        {
            if (typeof(T).GetCustomAttribute<System.ComponentModel.DataAnnotations.Schema.TableAttribute>(true) != null)
            {
                EntityTable.Of(typeof(T)).Ensure(connection, trans);
            }
        }
        #endregion

        #region 事务
        public IRepository BeginTrans()
        {
            if (transaction == null)
            {
                transConnection = OpenConnection();
                transaction = transConnection.BeginTransaction();
            }
            return this;
        }

        public void Commit()
        {
            try
            {
                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
            finally
            {
                CloseTransaction();
            }
        }

        public void Rollback()
        {
            try
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
            }
            finally
            {
                CloseTransaction();
            }
        }

        private void CloseTransaction()
        {
            if (transaction != null)
            {
                transaction.Dispose();
                transaction = null;
            }
            if (transConnection != null)
            {
                transConnection.Dispose();
                transConnection = null;
            }
        }
        #endregion

        #region 执行 SQL 语句
        public int ExecuteBySql(string strSql, object dbParameter = null)
        {
            return Run((c, t) => c.Execute(strSql, SqliteValue.ToParameters(dbParameter), t));
        }
        #endregion

        #region 对象实体 添加、修改、删除
        public int Insert<T>(T entity) where T : class
        {
            return Run((c, t) => InsertOne(c, t, Table<T>(c, t), entity));
        }

        public int Insert<T>(List<T> entity) where T : class
        {
            if (entity == null || entity.Count == 0)
                return 0;
            return RunInTransaction((c, t) =>
            {
                var table = Table<T>(c, t);
                return entity.Sum(item => InsertOne(c, t, table, item));
            });
        }

        private static int InsertOne(IDbConnection connection, IDbTransaction trans, EntityTable table, object entity)
        {
            var columns = table.Columns.ToList();
            bool generatedKey = table.IsIntegerKey && Convert.ToInt64(table.Key.GetValue(entity, null) ?? 0L) == 0;
            if (generatedKey)
            {
                columns.Remove(table.Key);
            }
            var parameters = new DynamicParameters();
            for (int i = 0; i < columns.Count; i++)
            {
                var value = SqliteValue.ToDb(columns[i].GetValue(entity, null));
                parameters.Add("p" + i, value is DBNull ? null : value);
            }
            string sql = "INSERT INTO " + EntityTable.Quote(table.Name)
                + " (" + string.Join(", ", columns.Select(p => EntityTable.Quote(p.Name))) + ")"
                + " VALUES (" + string.Join(", ", columns.Select((p, i) => "@p" + i)) + ")";
            int count = connection.Execute(sql, parameters, trans);
            if (generatedKey)
            {
                long id = connection.ExecuteScalar<long>("SELECT last_insert_rowid()", null, trans);
                var keyType = Nullable.GetUnderlyingType(table.Key.PropertyType) ?? table.Key.PropertyType;
                table.Key.SetValue(entity, Convert.ChangeType(id, keyType), null);
            }
            return count;
        }

        public int Update<T>(T entity) where T : class
        {
            return Run((c, t) => UpdateOne(c, t, Table<T>(c, t), entity));
        }

        public int Update<T>(List<T> entity) where T : class
        {
            if (entity == null || entity.Count == 0)
                return 0;
            return RunInTransaction((c, t) =>
            {
                var table = Table<T>(c, t);
                return entity.Sum(item => UpdateOne(c, t, table, item));
            });
        }

        private static int UpdateOne(IDbConnection connection, IDbTransaction trans, EntityTable table, object entity)
        {
            var key = table.RequireKey();
            var keyValue = key.GetValue(entity, null);
            if (keyValue == null)
            {
                throw new InvalidOperationException("实体 " + table.Name + " 的主键 " + key.Name + " 为空，不能更新");
            }
            var parameters = new DynamicParameters();
            var sets = new List<string>();
            foreach (var column in table.Columns.Where(p => p != key))
            {
                var value = column.GetValue(entity, null);
                if (value == null)
                    continue;
                parameters.Add("p" + sets.Count, SqliteValue.ToDb(value));
                sets.Add(EntityTable.Quote(column.Name) + " = @p" + sets.Count);
            }
            if (sets.Count == 0)
                return 0;
            parameters.Add("key", SqliteValue.ToDb(keyValue));
            string sql = "UPDATE " + EntityTable.Quote(table.Name) + " SET " + string.Join(", ", sets)
                + " WHERE " + EntityTable.Quote(key.Name) + " = @key";
            return connection.Execute(sql, parameters, trans);
        }

        public int Delete<T>(T entity) where T : class
        {
            return Run((c, t) =>
            {
                var table = Table<T>(c, t);
                return DeleteByKey(c, t, table, table.RequireKey().GetValue(entity, null));
            });
        }

        public int Delete<T>(List<T> entity) where T : class
        {
            if (entity == null || entity.Count == 0)
                return 0;
            return RunInTransaction((c, t) =>
            {
                var table = Table<T>(c, t);
                var key = table.RequireKey();
                return entity.Sum(item => DeleteByKey(c, t, table, key.GetValue(item, null)));
            });
        }

        public int Delete<T>(Expression<Func<T, bool>> condition) where T : class, new()
        {
            return RunInTransaction((c, t) =>
            {
                var table = Table<T>(c, t);
                var key = table.RequireKey();
                var rows = LoadAll<T>(c, t, table).Where(condition.Compile()).ToList();
                return rows.Sum(item => DeleteByKey(c, t, table, key.GetValue(item, null)));
            });
        }

        public int Delete<T>(object keyValue) where T : class
        {
            return Run((c, t) => DeleteByKey(c, t, Table<T>(c, t), keyValue));
        }

        private static int DeleteByKey(IDbConnection connection, IDbTransaction trans, EntityTable table, object keyValue)
        {
            var key = table.RequireKey();
            string sql = "DELETE FROM " + EntityTable.Quote(table.Name) + " WHERE " + EntityTable.Quote(key.Name) + " = @key";
            var parameters = new DynamicParameters();
            parameters.Add("key", SqliteValue.ToDb(keyValue));
            return connection.Execute(sql, parameters, trans);
        }
        #endregion

        #region 对象实体 查询
        private static List<T> LoadAll<T>(IDbConnection connection, IDbTransaction trans, EntityTable table)
        {
            return connection.Query<T>("SELECT * FROM " + EntityTable.Quote(table.Name), null, trans).ToList();
        }

        public T FindEntity<T>(object keyValue) where T : class
        {
            return Run((c, t) =>
            {
                var table = Table<T>(c, t);
                var key = table.RequireKey();
                var parameters = new DynamicParameters();
                parameters.Add("key", SqliteValue.ToDb(keyValue));
                string sql = "SELECT * FROM " + EntityTable.Quote(table.Name) + " WHERE " + EntityTable.Quote(key.Name) + " = @key";
                return c.Query<T>(sql, parameters, t).FirstOrDefault();
            });
        }

        public T FindEntity<T>(Expression<Func<T, bool>> condition) where T : class, new()
        {
            return FindList(condition).FirstOrDefault();
        }

        public T FindEntity<T>(string strSql, object dbParameter = null) where T : class, new()
        {
            //FindEntity<T>(主键字符串) 也落在此重载：不是查询语句且无参数时按主键查找
            if (dbParameter == null && !IsQuery(strSql))
            {
                return FindEntity<T>((object)strSql);
            }
            return Run((c, t) =>
            {
                EnsureIfEntity<T>(c, t);
                return c.Query<T>(strSql, SqliteValue.ToParameters(dbParameter), t).FirstOrDefault();
            });
        }

        private static bool IsQuery(string text)
        {
            return text != null && Regex.IsMatch(text, @"^\s*(select|with)\b", RegexOptions.IgnoreCase);
        }

        public IQueryable<T> IQueryable<T>(Expression<Func<T, bool>> condition) where T : class, new()
        {
            return FindList(condition).AsQueryable();
        }

        public IEnumerable<T> FindList<T>() where T : class, new()
        {
            return Run((c, t) => LoadAll<T>(c, t, Table<T>(c, t)));
        }

        public IEnumerable<T> FindList<T>(Expression<Func<T, bool>> condition) where T : class, new()
        {
            var rows = FindList<T>();
            return condition == null ? rows : rows.Where(condition.Compile()).ToList();
        }

        public IEnumerable<T> FindList<T>(string strSql) where T : class
        {
            return FindList<T>(strSql, null);
        }

        public IEnumerable<T> FindList<T>(string strSql, object dbParameter) where T : class
        {
            return Run((c, t) =>
            {
                EnsureIfEntity<T>(c, t);
                return c.Query<T>(strSql, SqliteValue.ToParameters(dbParameter), t).ToList();
            });
        }

        public IEnumerable<T> FindList<T>(Pagination pagination) where T : class, new()
        {
            return PageSort.Page(FindList<T>(), pagination);
        }

        public IEnumerable<T> FindList<T>(Expression<Func<T, bool>> condition, Pagination pagination) where T : class, new()
        {
            return PageSort.Page(FindList(condition), pagination);
        }

        public IEnumerable<T> FindList<T>(string strSql, object dbParameter, Pagination pagination) where T : class
        {
            return Run((c, t) =>
            {
                EnsureIfEntity<T>(c, t);
                var parameters = SqliteValue.ToParameters(dbParameter);
                string pageSql = PageSql(c, t, strSql, parameters, pagination);
                return c.Query<T>(pageSql, parameters, t).ToList();
            });
        }
        #endregion

        #region 数据源 查询
        public DataTable FindTable(string strSql, object dbParameter = null)
        {
            return Run((c, t) => ReadTable(c, t, strSql, SqliteValue.ToParameters(dbParameter)));
        }

        public DataTable FindTable(string strSql, object dbParameter, Pagination pagination)
        {
            return Run((c, t) =>
            {
                var parameters = SqliteValue.ToParameters(dbParameter);
                return ReadTable(c, t, PageSql(c, t, strSql, parameters, pagination), parameters);
            });
        }

        public object FindObject(string strSql, object dbParameter = null)
        {
            return Run((c, t) => c.ExecuteScalar(strSql, SqliteValue.ToParameters(dbParameter), t));
        }

        private static DataTable ReadTable(IDbConnection connection, IDbTransaction trans, string sql, object parameters)
        {
            var table = new DataTable();
            using (var reader = connection.ExecuteReader(sql, parameters, trans))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string name = reader.GetName(i);
                    string unique = name;
                    for (int n = 1; table.Columns.Contains(unique); n++)
                    {
                        unique = name + n;
                    }
                    table.Columns.Add(unique, typeof(object));
                }
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        /// <summary>
        /// 原生 SQL 的分页：SELECT * FROM (sql) ORDER BY ... LIMIT ... OFFSET ...，records 由 COUNT(1) 得到
        /// </summary>
        private static string PageSql(IDbConnection connection, IDbTransaction trans, string strSql, object parameters, Pagination pagination)
        {
            string inner = strSql.Trim().TrimEnd(';');
            if (pagination == null)
                return inner;
            pagination.records = Convert.ToInt32(connection.ExecuteScalar<long>("SELECT COUNT(1) FROM (" + inner + ")", parameters, trans));
            //只按查询结果中有的列排序
            var columns = new List<string>();
            using (var reader = connection.ExecuteReader("SELECT * FROM (" + inner + ") LIMIT 0", parameters, trans))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    columns.Add(reader.GetName(i));
                }
            }
            var orders = PageSort.Parse(pagination)
                .Select(s => new KeyValuePair<string, bool>(columns.FirstOrDefault(n => string.Equals(n, s.Key, StringComparison.OrdinalIgnoreCase)), s.Value))
                .Where(s => s.Key != null)
                .Select(s => EntityTable.Quote(s.Key) + (s.Value ? " DESC" : " ASC"))
                .ToList();
            return "SELECT * FROM (" + inner + ")"
                + (orders.Count > 0 ? " ORDER BY " + string.Join(", ", orders) : "")
                + " LIMIT " + Math.Max(pagination.rows, 0) + " OFFSET " + PageSort.Offset(pagination);
        }
        #endregion
    }
}
