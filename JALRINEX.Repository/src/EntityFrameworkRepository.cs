using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using EntityKey = System.Data.Entity.Core.EntityKey;
using EntityState = System.Data.Entity.EntityState;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of the generic repository. Every repository sets DbContext
    /// to its own context in its constructor; nothing here saves, the caller's unit of work does.
    /// </summary>
    public abstract class EntityFrameworkRepository<TEntity, TKey> : IRepository<TEntity, TKey> where TEntity : class
    {
        #region Properties

        public DbContext DbContext { get; set; }

        #endregion Properties

        #region Methods

        public TEntity GetById(TKey id)
        {
            return this.DbContext.Set<TEntity>().Find(id);
        }

        public void Create(TEntity entity)
        {
            this.DbContext.Set<TEntity>().Add(entity);
        }

        /// <summary>
        /// Marks the entity Modified. With isUpdateChildEntities, the entities reachable from it
        /// through its navigation properties that the context does not track yet are taken in too:
        /// Added when their key is not set, Modified when it is.
        /// </summary>
        public void Update(TEntity entity, bool isUpdateChildEntities = true)
        {
            DbEntityEntry<TEntity> entry = this.DbContext.Entry(entity);
            if (!isUpdateChildEntities)
            {
                if (entry.State == EntityState.Detached || entry.State == EntityState.Unchanged)
                {
                    entry.State = EntityState.Modified;
                }
                return;
            }

            var tracked = new HashSet<object>(this.DbContext.ChangeTracker.Entries().Select(x => x.Entity), new ReferenceComparer());
            if (entry.State == EntityState.Detached)
            {
                this.DbContext.Set<TEntity>().Add(entity);
            }
            else if (this.DbContext.Configuration.AutoDetectChangesEnabled)
            {
                this.DbContext.ChangeTracker.DetectChanges();
            }

            ObjectStateManager stateManager = ((IObjectContextAdapter)this.DbContext).ObjectContext.ObjectStateManager;
            foreach (DbEntityEntry added in this.DbContext.ChangeTracker.Entries().Where(x => x.State == EntityState.Added && !tracked.Contains(x.Entity)).ToList())
            {
                ObjectStateEntry stateEntry = stateManager.GetObjectStateEntry(added.Entity);
                if (stateEntry.EntitySet.ElementType.KeyMembers.Any(key => !IsDefault(stateEntry.CurrentValues[key.Name])))
                {
                    this.MarkModified(added, stateEntry, stateManager);
                }
            }

            if (entry.State == EntityState.Unchanged)
            {
                entry.State = EntityState.Modified;
            }
        }

        public void Delete(TEntity entity)
        {
            if (this.DbContext.Entry(entity).State == EntityState.Detached)
            {
                this.DbContext.Set<TEntity>().Attach(entity);
            }
            this.DbContext.Set<TEntity>().Remove(entity);
        }

        public IEnumerable<TEntity> Get()
        {
            return this.DbContext.Set<TEntity>();
        }

        public IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> predicate)
        {
            return this.DbContext.Set<TEntity>().Where(predicate);
        }

        /// <summary>
        /// The text and the parameters go to the database as written; the query runs when the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<TStoredProcEntity> ExecuteStoredProcedure<TStoredProcEntity>(string sql, params object[] parameters)
        {
            return this.DbContext.Database.SqlQuery<TStoredProcEntity>(sql, parameters);
        }

        /// <summary>
        /// Inserts every row of the table into tableName ("schema.Table"), one parameterised insert
        /// a row, through the context's own connection and its current transaction. The columns are
        /// the DataTable's, by name; like a bulk copy, values given for an identity column are
        /// ignored and the database assigns the key.
        /// </summary>
        public void BulkInsert(string tableName, DataTable table)
        {
            DbConnection connection = this.DbContext.Database.Connection;
            bool opened = false;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                opened = true;
            }
            try
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    if (this.DbContext.Database.CurrentTransaction != null)
                    {
                        command.Transaction = this.DbContext.Database.CurrentTransaction.UnderlyingTransaction;
                    }
                    var columns = new StringBuilder();
                    var values = new StringBuilder();
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        if (i > 0)
                        {
                            columns.Append(", ");
                            values.Append(", ");
                        }
                        columns.Append(QuoteIdentifier(table.Columns[i].ColumnName));
                        values.Append("@p" + i);
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "p" + i;
                        command.Parameters.Add(parameter);
                    }
                    string quotedTable = string.Join(".", tableName.Split('.').Select(QuoteIdentifier));
                    command.CommandText = "INSERT INTO " + quotedTable + " (" + columns + ") OVERRIDING USER VALUE VALUES (" + values + ")";

                    foreach (DataRow row in table.Rows)
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            command.Parameters[i].Value = row[i];
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Turns a newly added entity whose key is set into a modified one; when the context
        /// already tracks another object with that key, the values are copied onto that object.
        /// </summary>
        private void MarkModified(DbEntityEntry added, ObjectStateEntry stateEntry, ObjectStateManager stateManager)
        {
            ObjectContext objectContext = ((IObjectContextAdapter)this.DbContext).ObjectContext;
            EntityKey key = objectContext.CreateEntityKey(stateEntry.EntitySet.EntityContainer.Name + "." + stateEntry.EntitySet.Name, added.Entity);
            ObjectStateEntry existing;
            if (stateManager.TryGetObjectStateEntry(key, out existing) && !ReferenceEquals(existing.Entity, added.Entity))
            {
                DbEntityEntry existingEntry = this.DbContext.Entry(existing.Entity);
                existingEntry.CurrentValues.SetValues(added.Entity);
                added.State = EntityState.Detached;
                if (existingEntry.State == EntityState.Unchanged)
                {
                    existingEntry.State = EntityState.Modified;
                }
            }
            else
            {
                added.State = EntityState.Modified;
            }
        }

        private static bool IsDefault(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return true;
            }
            Type type = value.GetType();
            return type.IsValueType && value.Equals(Activator.CreateInstance(type));
        }

        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Trim('[', ']', '"').Replace("\"", "\"\"") + "\"";
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }

        #endregion Methods
    }
}
