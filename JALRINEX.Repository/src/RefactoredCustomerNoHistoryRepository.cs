/*
 * Saves refactored customer number history records through a context created in the constructor
 * and shared with the base repository. Save inserts or updates based on the Id, commits through a
 * UnitOfWork, and reports the outcome as an integer instead of throwing.
 */
using JALRINEX.Models;
using System;
namespace JALRINEX.Repository
{
    /// <summary>
    /// Entity framework implementation of refactored customer number history repository
    /// </summary>
    public class RefactoredCustomerNoHistoryRepository : EntityFrameworkRepository<RefactoredCustomerNoHistory, int>,IRefactoredCustomerNoHistoryRepository
    {
        #region Fields
        public System.Data.Entity.DbContext Entities { get; set; }
        #endregion Fields
        #region constructors
        public RefactoredCustomerNoHistoryRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }
        #endregion constructors

        #region Methods
        public int Save(RefactoredCustomerNoHistory refaccustomerhistory)
        {
            try
            {
                using (var unitOfWork = new UnitOfWork(this.Entities))
                {
                    if (refaccustomerhistory.Id > 0)
                    {
                        this.Update(refaccustomerhistory);
                    }
                    else
                    {
                        this.Create(refaccustomerhistory);
                    }
                    unitOfWork.SaveChanges();
                }
                // Read after the save, so the caller gets the record's Id as it stands once the
                // changes are written.
                return refaccustomerhistory.Id; 
            }
            catch (Exception)
            {
                // Any exception is caught and turned into -1, so callers must check for -1 to
                // detect a failed save; the exception detail is not passed on.
                return -1;
            }
        }
        #endregion Methods
    }
}
