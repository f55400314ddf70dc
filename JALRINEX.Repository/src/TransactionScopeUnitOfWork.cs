using System;
using System.Transactions;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Unit of work spanning several contexts: the connections the repositories open inside it
    /// join one ambient transaction. SaveChanges completes the scope; the inner units of work save
    /// their contexts, and nothing is committed unless SaveChanges ran before Dispose.
    /// </summary>
    public class TransactionScopeUnitOfWork : IUnitOfWork
    {
        #region Fields

        private readonly TransactionScope transactionScope;

        #endregion Fields

        #region constructors

        public TransactionScopeUnitOfWork(IsolationLevel isolationLevel)
        {
            this.transactionScope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = isolationLevel });
        }

        #endregion constructors

        #region Methods

        public void SaveChanges()
        {
            this.transactionScope.Complete();
        }

        public void Dispose()
        {
            this.transactionScope.Dispose();
        }

        #endregion Methods
    }
}
