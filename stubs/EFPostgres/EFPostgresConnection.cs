// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer + SqlClient), written for this project
// from EF6's provider contract: a DbConnection over NpgsqlConnection (Inner) and its transaction.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace EFPostgres
{
    public sealed class EFPostgresConnection : DbConnection
    {
        public EFPostgresConnection() : this(new NpgsqlConnection())
        {
        }

        public EFPostgresConnection(NpgsqlConnection inner)
        {
            Inner = inner;
            Inner.StateChange += (s, e) => OnStateChange(e);
        }

        public NpgsqlConnection Inner { get; private set; }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override int ConnectionTimeout { get { return Inner.ConnectionTimeout; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        /// <summary>
        /// Npgsql reports the PostgreSQL server's version string here, where SqlConnection gives a
        /// SQL Server version such as "13.00.xxxx", so code that parses it as a SQL Server version
        /// will not match.
        /// </summary>
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        protected override DbProviderFactory DbProviderFactory { get { return EFPostgresFactory.Instance; } }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        public override void Open()
        {
            Inner.Open();
        }

        public override void Close()
        {
            Inner.Close();
        }

        public override void EnlistTransaction(System.Transactions.Transaction transaction)
        {
            Inner.EnlistTransaction(transaction);
        }

        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            return Inner.GetSchema(collectionName, restrictionValues);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new EFPostgresTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new EFPostgresCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class EFPostgresTransaction : DbTransaction
    {
        private readonly EFPostgresConnection connection;

        internal EFPostgresTransaction(EFPostgresConnection connection, NpgsqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public NpgsqlTransaction Inner { get; private set; }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        protected override DbConnection DbConnection { get { return connection; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
