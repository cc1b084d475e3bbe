// Stand-in for SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe), which has no build
// for this platform. It holds only the members that the data layer calls and hands the work to
// SQLite through Mono.Data.Sqlite: the file named by "Data Source" is a SQLite database.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // As in ADO.NET, |DataDirectory| is the AppDomain's "DataDirectory" data, else the
            // application's base folder. A backslash is a path separator.
            string path = ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
            const string dataDirectory = "|DataDirectory|";
            if (path.StartsWith(dataDirectory, StringComparison.OrdinalIgnoreCase))
            {
                string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                    ?? AppDomain.CurrentDomain.BaseDirectory;
                path = Path.Combine(folder, path.Substring(dataDirectory.Length).TrimStart(Path.DirectorySeparatorChar));
            }
            // Like SQL Server Compact, opening a file that does not exist fails.
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = path;
            sqlite.FailIfMissing = true;
            Inner = new SqliteConnection(sqlite.ConnectionString);
        }

        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class SqlCeParameter
    {
        internal readonly string ParameterName;
        public object Value { get; set; }

        internal SqlCeParameter(string parameterName) { ParameterName = parameterName; }
    }

    public class SqlCeParameterCollection
    {
        internal readonly List<SqlCeParameter> Items = new List<SqlCeParameter>();

        /// <summary>SQLite's columns are dynamically typed, so the type is not passed on.</summary>
        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            SqlCeParameter parameter = new SqlCeParameter(parameterName);
            Items.Add(parameter);
            return parameter;
        }
    }

    public class SqlCeCommand : IDisposable
    {
        private static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s*\(\s*(\d+)\s*\)(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private readonly string _commandText;

        public SqlCeCommand(string commandText) { _commandText = commandText; }

        public SqlCeConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        /// <summary>
        /// The same command for SQLite: SQL Server Compact's SELECT TOP(n) ... runs as SELECT ... LIMIT n.
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            Match top = Top.Match(_commandText);
            string text = top.Success ? "SELECT" + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value : _commandText;
            SqliteCommand command = new SqliteCommand(text, Connection.Inner);
            command.CommandType = CommandType;
            foreach (SqlCeParameter parameter in Parameters.Items)
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = ToSqlite())
                return command.ExecuteScalar();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(ToSqlite().ExecuteReader());
        }

        public void Dispose() { }
    }

    public class SqlCeDataReader
    {
        private readonly SqliteDataReader _reader;

        internal SqlCeDataReader(SqliteDataReader reader) { _reader = reader; }

        public bool Read() { return _reader.Read(); }
        public object this[string name] { get { return _reader[name]; } }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        private readonly SqlCeCommand _selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand) { _selectCommand = selectCommand; }

        /// <summary>Opens and closes the connection itself when it finds it closed.</summary>
        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand command = _selectCommand.ToSqlite())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                return adapter.Fill(dataTable);
        }

        public void Dispose() { }
    }
}
