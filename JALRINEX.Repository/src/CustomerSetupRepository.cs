/*
 * Saves a single customer setup record on the repository's own context. The record is updated or
 * inserted according to its Id, then committed through a unit of work.
 */
namespace JALRINEX.Repository
{
    using JALRINEX.Models;
    using AutoMapper;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;

    /// <summary>
    /// Repository for customer setup records, backed by its own JALRINEXEntities context.
    /// </summary>
    public class CustomerSetupRepository : EntityFrameworkRepository<CustomerSetup, int>, ICustomerSetupRepository
    {
        public DbContext Entities { get; set; }
        public CustomerSetupRepository() : base()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public void Save(CustomerSetup custSetup)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork(Entities))
            {
                    // An Id greater than zero updates the existing row; an Id of zero or below
                    // creates a new one.
                    if (custSetup.Id > 0)
                    {
                        this.Update(custSetup, true);
                    }
                    else
                    {
                        this.Create(custSetup);
                    }
                _unitOfWork.SaveChanges();
            }
        }

    }
}
