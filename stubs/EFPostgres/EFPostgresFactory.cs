// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer + SqlClient), written for this project
// from EF6's provider contract: the ADO.NET factory registered under the invariant name "EFPostgres".
// Its connections and commands wrap Npgsql's, so that what the code sends SQL Server directly still runs.
using System.Data.Common;
using Npgsql;

namespace EFPostgres
{
    public sealed class EFPostgresFactory : DbProviderFactory
    {
        public static readonly EFPostgresFactory Instance = new EFPostgresFactory();

        public override DbConnection CreateConnection()
        {
            return new EFPostgresConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new EFPostgresCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new NpgsqlParameter();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new NpgsqlConnectionStringBuilder();
        }
    }
}
