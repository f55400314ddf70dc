/*
 * Looks up customers' cleaned addresses by phone or by a loose match on name and address, and
 * saves single cleaned addresses. Both queries join to customer details and keep only rows whose
 * customer has a customer number. They return deferred queries, so they run only when the caller
 * enumerates them, while this instance's context is still alive. Save chooses update or create
 * from the id and calls SaveChanges once on a unit of work.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;


namespace JALRINEX.Repository
{
    public class CustomerCleanedAddressRepository : EntityFrameworkRepository<CustomerCleanedAddress, int>, ICustomerCleanedAddressRepository
    {
        public DbContext Entities { get; set; }

        #region Constructor
        public CustomerCleanedAddressRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Get Customers whose cleaned address has the given phone number
        /// </summary>
        public IEnumerable<CustomerCleanedAddress> GetCustomerbyPhone(string phone)
        {
            return (from cleanedCustomer in Entities.Set<CustomerCleanedAddress>()
                    join customer in Entities.Set<CustomerDetail>() on cleanedCustomer.CustomerId equals customer.Id
                    where customer.CustomerNo != null && cleanedCustomer.Phone.Equals(phone)
                    select cleanedCustomer);
        }

        /// <summary>
        /// Get Customer Who Matches with List Of PostCard Address
        /// </summary>
        public IEnumerable<CustomerCleanedAddress> GetCustomer(CustomerCleanedAddress model)
        {
            // A row matches when its name contains the given name, or when either address line
            // contains the given line and the first two zip characters are equal. For example, a
            // given zip of "90210" matches a stored "90455" because both start with "90".
            return (from cleanedCustomer in Entities.Set<CustomerCleanedAddress>()
                    join customer in Entities.Set<CustomerDetail>() on cleanedCustomer.CustomerId equals customer.Id
                    where customer.CustomerNo != null &&
                    (cleanedCustomer.CustomerName.Contains(model.CustomerName)
                    || ((cleanedCustomer.Address1.Contains(model.Address1)
                    || cleanedCustomer.Address2.Contains(model.Address2))
                    && cleanedCustomer.Zip.Substring(0, 2) == model.Zip.Substring(0, 2))
                    )
                    select cleanedCustomer);
        }

        #endregion

        /// <summary>
        /// Updates the cleaned address when it has an id, otherwise inserts it.
        /// </summary>
        public void Save(CustomerCleanedAddress cleanedAddress)
        {
            // The unit of work wraps the same context that Update and Create use, so its
            // SaveChanges writes their changes.
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // A positive Id updates an existing row; zero or a negative Id inserts a new one.
                if (cleanedAddress.Id > 0)
                {
                    Update(cleanedAddress, true);
                }
                else
                {
                    Create(cleanedAddress);
                }
                unitOfWork.SaveChanges();
            }
        }
    }
}
