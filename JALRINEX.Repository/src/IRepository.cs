using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALRINEX.Repository
{
    /// <summary>
    /// This generic interface has all the common data access methods being used by
    /// almost any repository
    /// </summary>
    public interface IRepository<TEntity, in TKey> where TEntity : class
    {
        /// <summary>
        /// Returns the entity whose key is id.
        /// </summary>
        TEntity GetById(TKey id);

        void Create(TEntity entity);

        /// <summary>
        /// By default child entities are updated too; pass false to update only the parent.
        /// </summary>
        void Update(TEntity entity, bool isUpdateChildEntities = true);

        void Delete(TEntity entity);

        IEnumerable<TEntity> Get();

        /// <summary>
        /// Applies the predicate to filter entities.
        /// </summary>
        IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> predicate);
        /// <summary>
        /// Runs raw SQL and maps each row to TStoredProcEntity, which need not be TEntity;
        /// parameters pass straight through.
        /// </summary>
        IEnumerable<TStoredProcEntity> ExecuteStoredProcedure<TStoredProcEntity>(string sql, params object[] parameters);
    }
}
