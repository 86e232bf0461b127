using Mono.Data.Sqlite;

namespace TALBEREN.Application.ToolWcfService.Tests.Support
{
    /// <summary>
    /// Reads a value back from the program's database, as a user checks it with sqlite3.
    /// </summary>
    public static class Query
    {
        /// <summary>
        /// The first column of the first row of a query (null when there is none).
        /// </summary>
        public static object Scalar(this RunningProgram program, string sql)
        {
            // Each call opens its own connection to the program's file, so it sees only what the
            // program has committed.
            using (var connection = new SqliteConnection("Data Source=" + program.DatabaseFile))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// A count query's answer.
        /// </summary>
        public static int Count(this RunningProgram program, string sql)
        {
            // A query with no row gives null, which Convert.ToInt32 turns into 0. SQLite's Int64
            // count is narrowed to int.
            return System.Convert.ToInt32(program.Scalar(sql));
        }
    }
}
