using System;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Unit of work is to ensure that the transaction happens in all the required 
    /// tables or none of it
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Commits everything pending as one unit.
        /// </summary>
        void SaveChanges();
    }
}
