/*
 * Records a customer maintenance action, merges a duplicate customer into a primary one under it
 * and lists the active maintenance types. Save runs inside a serializable transaction scope. It
 * first creates the maintenance row so that its generated Id can be passed to the merge, then
 * commits the scope only when the merge result reports no error.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Transactions;

namespace JALRINEX.Repository
{
    public class CustomerMaintenanceRepository : EntityFrameworkRepository<CustomerMaintenance, int>, ICustomerMaintenanceRepository
    {
        public DbContext Entities { get; set; }

        public ICustomerMergeRepository CustomerMergeRepository { get; set; }

        public CustomerMaintenanceRepository()
        {
            this.Entities = new JALRINEXEntities();
            DbContext = this.Entities;
        }

        /// <summary>
        /// Returns the new maintenance Id on success, and 0 when the merge result contains the text
        /// Error. model.CustomerMerge and CustomerMergeRepository must both be set.
        /// </summary>
        public int Save(CustomerMaintenanceModel model)
        {
            var customer = new CustomerMaintenance()
            {
                CustomerMaintenanceTypeId = model.MaintenanceTypeId,
                CreatedBy = model.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = true
            };
            using (IUnitOfWork scope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (IUnitOfWork context = new UnitOfWork(this.Entities))
                {
                    // The entity is built just above with no Id, so it is created here, and
                    // SaveChanges fills in the Id used as MaintenanceId below.
                    if (customer.Id > 0)
                        this.Update(customer, true);
                    else
                        this.Create(customer);
                    context.SaveChanges();
                }

                var customerMergeModel = new CustomerMergeModel()
                {
                    PrimaryCustomerId = model.CustomerMerge.PrimaryCustomerId,
                    DuplicateCustomerId = model.CustomerMerge.DuplicateCustomerId,
                    ActionValue = model.CustomerMerge.ActionValue,
                    CreatedBy = model.CreatedBy,
                    PrimaryCustomerNo = model.CustomerMerge.PrimaryCustomerNo,
                    DuplicateCustomerNo = model.CustomerMerge.DuplicateCustomerNo,
                    MaintenanceId = customer.Id
                };

                // Any merge result that contains Error skips scope.SaveChanges, so the scope ends
                // without committing.
                if (!CustomerMergeRepository.MergeCustomer(customerMergeModel).Contains("Error"))
                {
                    scope.SaveChanges();
                }
                else
                {
                    customer.Id = 0;
                }
            }
            return customer.Id;
        }
        /// <summary>
        /// Returns the active types as value and text pairs, with value holding the Id as a string.
        /// The query is returned unexecuted and runs when it is enumerated.
        /// </summary>
        public IEnumerable<BaseLookup> GetTypeLookup()
        {
            return this.Entities.Set<CustomerMaintenanceType>().Where(x => x.IsActive == true).Select(action => new BaseLookup
            {
                value = action.Id.ToString(),
                text = action.MaintenanceType
            });
        }
    }
}
