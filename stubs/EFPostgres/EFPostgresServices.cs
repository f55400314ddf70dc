// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer), written for this project from EF6's
// provider contract: DbProviderServices registered under the invariant name "EFPostgres" (PostgreSQL 15 over
// Npgsql). The database itself is made by SQL scripts, so create/delete database is not supported.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Npgsql;

namespace EFPostgres
{
    public sealed class EFPostgresServices : DbProviderServices
    {
        public static readonly EFPostgresServices Instance = new EFPostgresServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The token is always "15" and the connection is never opened here, whereas the SQL
            // Server provider reads the server version from the connection to choose its token.
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return EFPostgresProviderManifest.Instance;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var generator = new SqlGenerator();
            var sql = generator.Generate(commandTree);
            return new EFPostgresCommandDefinition(sql, generator.Parameters);
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = value is DateTimeOffset ? ((DateTimeOffset)value).ToUniversalTime() : value ?? DBNull.Value;
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            try
            {
                connection.Open();
                connection.Close();
                return true;
            }
            catch (NpgsqlException)
            {
                return false;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Creating, deleting and scripting a database all throw in this stub, while the SQL
            // Server provider carries out each of them.
            throw new NotSupportedException("EFPostgres: the database is created by the SQL scripts.");
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("EFPostgres: the database is created by the SQL scripts.");
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("EFPostgres: the database is created by the SQL scripts.");
        }
    }

    internal sealed class EFPostgresCommandDefinition : DbCommandDefinition
    {
        private readonly string sql;
        private readonly List<NpgsqlParameter> parameters;

        internal EFPostgresCommandDefinition(string sql, List<NpgsqlParameter> parameters)
        {
            this.sql = sql;
            this.parameters = parameters;
        }

        public override DbCommand CreateCommand()
        {
            var command = new EFPostgresCommand { CommandText = sql, Generated = true };
            foreach (var p in parameters)
                command.Parameters.Add(p.Clone());
            return command;
        }
    }
}
