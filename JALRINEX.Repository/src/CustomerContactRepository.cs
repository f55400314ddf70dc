/*
 * Saves customer contacts through Entity Framework. Each contact is inserted or updated according
 * to its Id, and the changes are then committed through a unit of work built on the repository's
 * own context.
 */
namespace JALRINEX.Repository
{
    using System.Collections.Generic;
    using JALRINEX.Models;
    using AutoMapper;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;

    /// <summary>
    /// Repository for customer contacts; each instance opens its own JALRINEXEntities context, so
    /// tracked changes are not shared with other repositories.
    /// </summary>
    public class CustomerContactRepository : EntityFrameworkRepository<CustomerContact,int>, ICustomerContactRepository
    {
        public DbContext Entities { get; set; }

        public CustomerContactRepository()
            : base()
        {
            Entities = new JALRINEXEntities();
            // Entities and the inherited DbContext member refer to the same context object, so
            // Create, Update and the unit of work all work on one set of tracked entities.
            DbContext = Entities;
        }

        public void Save(IEnumerable<CustomerContact> customerContactlst)
        {
            // A single unit of work covers the whole batch, so every contact is staged before one
            // SaveChanges call. An empty list stages nothing.
            using(IUnitOfWork _unitOfWork = new UnitOfWork(Entities))
            {
                foreach (CustomerContact customerContact in customerContactlst)
                {
                    // An Id above zero marks an existing row. For example, Id 7 goes to Update,
                    // while Id 0 or a negative Id goes to Create.
                    if (customerContact.Id > 0)
                    {
                        this.Update(customerContact, true);
                    }
                    else
                    {
                        this.Create(customerContact);
                    }
                }
                _unitOfWork.SaveChanges();
            }
        }

        public void Save(CustomerContact customerContact)
        {
            using (IUnitOfWork _unitOfWork = new UnitOfWork(Entities))
            {
                
                    if (customerContact.Id > 0)
                    {
                        this.Update(customerContact, true);
                    }
                    else
                    {
                        this.Create(customerContact);
                    }
                
                _unitOfWork.SaveChanges();
            }
        }
    }
}
