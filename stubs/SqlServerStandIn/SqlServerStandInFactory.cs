// Stand-in for SQL Server, which can't be had on this machine: an ADO.NET provider factory that
// hands on to SQLite through Mono.Data.Sqlite and adds SQL Server's getdate(). Nothing more: SQL
// that SQLite can't parse fails here as it is.
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        // DbProviderFactories looks the factory up through this field.
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        static SqlServerStandInFactory()
        {
            SqliteFunction.RegisterFunction(typeof(GetDate));
        }

        public override DbConnection CreateConnection()
        {
            return new SqliteConnection();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new SqliteDataAdapter();
        }

        // getdate(): the server's local date and time.
        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        private sealed class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }
    }
}
