// Stand-in for the runtime library's database access (behind BaseClasses.Data tables and DbUtils): runs the
// generated SQL on SQLite through Mono.Data.Sqlite.
//
// Connection strings: the connection name of a table definition (e.g. DatabaseVELNELIO1, Databasebuglog1) is a
// key of <connectionStrings> in the site's Web.config (or the application's .config). Its value is a
// Mono.Data.Sqlite connection string, e.g. "Data Source=~/App_Data/velnelio.db". A Data Source starting with
// "~/" is mapped with HostingEnvironment.MapPath when hosted, else taken relative to the AppDomain base directory.
//
// Transactions: between DbUtils.StartTransaction and EndTransaction (one scope per request, in HttpContext.Items)
// every command runs on one connection per connection string inside one
// transaction, begun at first use; Commit/RollBack finish it (a later command begins a new one); EndTransaction
// rolls back what was not committed and closes. Outside a scope each command opens its own connection.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Mono.Data.Sqlite;

namespace BaseClasses.Data
{
    internal static class DbConnections
    {
        private class Scope
        {
            public int Depth;
            public readonly Dictionary<string, SqliteConnection> Connections = new Dictionary<string, SqliteConnection>();
            public readonly Dictionary<string, SqliteTransaction> Transactions = new Dictionary<string, SqliteTransaction>();
        }

        private const string ScopeKey = "BaseClasses.Data.DbConnections.Scope";

        internal static string GetConnectionString(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
            {
                throw new DataException("No connection string named '" + name + "' in the configuration.");
            }
            string cs = settings.ConnectionString;
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = cs;
            object source;
            if (builder.TryGetValue("Data Source", out source) && Convert.ToString(source).StartsWith("~/"))
            {
                string path = Convert.ToString(source);
                builder["Data Source"] = HostingEnvironment.IsHosted
                    ? HostingEnvironment.MapPath(path)
                    : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.Substring(2));
            }
            return builder.ConnectionString;
        }

        private static Scope CurrentScope
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context != null ? (Scope)context.Items[ScopeKey] : null;
            }
            set
            {
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    context.Items[ScopeKey] = value;
                }
            }
        }

        internal static void Start()
        {
            Scope scope = CurrentScope;
            if (scope == null)
            {
                scope = new Scope();
                CurrentScope = scope;
            }
            scope.Depth++;
        }

        internal static void Commit()
        {
            Finish(true);
        }

        internal static void RollBack()
        {
            Finish(false);
        }

        internal static void End()
        {
            Scope scope = CurrentScope;
            if (scope == null)
            {
                return;
            }
            scope.Depth--;
            if (scope.Depth > 0)
            {
                return;
            }
            Finish(false);
            foreach (SqliteConnection conn in scope.Connections.Values)
            {
                conn.Dispose();
            }
            CurrentScope = null;
        }

        private static void Finish(bool commit)
        {
            Scope scope = CurrentScope;
            if (scope == null)
            {
                return;
            }
            foreach (SqliteTransaction tx in scope.Transactions.Values)
            {
                if (commit)
                {
                    tx.Commit();
                }
                else
                {
                    tx.Rollback();
                }
                tx.Dispose();
            }
            scope.Transactions.Clear();
        }

        // Runs work with a command on the connection of connectionName (the scope's one inside a transaction scope).
        internal static T Run<T>(string connectionName, Func<SqliteCommand, T> work)
        {
            string cs = GetConnectionString(connectionName);
            Scope scope = CurrentScope;
            if (scope == null)
            {
                using (SqliteConnection conn = new SqliteConnection(cs))
                {
                    conn.Open();
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        return work(cmd);
                    }
                }
            }
            SqliteConnection shared;
            if (!scope.Connections.TryGetValue(cs, out shared))
            {
                shared = new SqliteConnection(cs);
                shared.Open();
                scope.Connections[cs] = shared;
            }
            SqliteTransaction tx;
            if (!scope.Transactions.TryGetValue(cs, out tx))
            {
                tx = shared.BeginTransaction();
                scope.Transactions[cs] = tx;
            }
            using (SqliteCommand cmd = shared.CreateCommand())
            {
                cmd.Transaction = tx;
                return work(cmd);
            }
        }
    }

    // The parameters of one command, and the conversions between column values and SQLite values.
    internal class SqlParams
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly SqliteCommand _cmd;

        internal SqlParams(SqliteCommand cmd)
        {
            _cmd = cmd;
        }

        internal string Add(object value)
        {
            string name = "@p" + _cmd.Parameters.Count;
            _cmd.Parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
            return name;
        }

        internal static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        // Column value as stored: dates as text in DateFormat, booleans as 0/1, decimals as reals.
        internal static object ToDbValue(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is decimal)
            {
                return (double)(decimal)value;
            }
            return value;
        }

        // Stored value read back into the column's value type.
        internal static object FromDbValue(object raw, BaseColumn col)
        {
            if (raw == null || raw is DBNull)
            {
                return null;
            }
            if (col.IsDate)
            {
                return raw is DateTime ? raw : DateTime.Parse(Convert.ToString(raw, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            if (col.IsNumber)
            {
                if (raw is string)
                {
                    return decimal.Parse((string)raw, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
                }
                decimal d = Convert.ToDecimal(raw, CultureInfo.InvariantCulture);
                return d == decimal.Truncate(d) ? (object)(long)d : d;
            }
            if (col.IsBinary)
            {
                return raw as byte[];
            }
            if (col.ColumnType == BaseColumn.ColumnTypes.Boolean)
            {
                return Convert.ToBoolean(raw, CultureInfo.InvariantCulture);
            }
            return Convert.ToString(raw, CultureInfo.InvariantCulture);
        }
    }
}
