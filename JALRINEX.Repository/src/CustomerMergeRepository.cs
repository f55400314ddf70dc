/*
 * Merges a duplicate customer into a primary one and reads a customer's summary for the merge
 * screen. The constructor creates one context and hands it to the base class, so both methods
 * query and change the same tracked context. MergeCustomer checks both ids first, then repoints
 * the duplicate's rows on tracked entities inside a unit of work, and the changes are written at
 * its single SaveChanges. Any exception inside the method comes back as text starting with "Error"
 * instead of being thrown.
 */
using System;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Merges a duplicate customer into the primary one; each instance owns its own JALRINEX
    /// context and shares it with the base class through DbContext.
    /// </summary>
    public class CustomerMergeRepository : EntityFrameworkRepository<CustomerDetail, int>, ICustomerMergeRepository
    {
        /// <summary>
        /// This is the same object the constructor gives to the base DbContext; assigning a new
        /// context to one of them later does not change the other.
        /// </summary>
        public DbContext Entities { get; set; }

        public CustomerMergeRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Name, number, refactor number and one-line address of a customer; null when the id is
        /// unknown.
        /// </summary>
        public CustomerMergeModel GetCustomerInfo(int customerId)
        {
            // The refactor number is the first credit insurance row flagged Refactored, or null
            // when there is none. With a null Address2, "12 Main St", "Springfield", "TX", "75001"
            // give "12 Main St , Springfield, TX 75001".
            return Entities.Set<CustomerDetail>().Where(x => x.Id == customerId)
                .Select(customer => new CustomerMergeModel()
                {
                    CustomerId = customer.Id,
                    CustomerName = customer.CustomerName,
                    CustomerNo = customer.CustomerNo,
                    RefactorCustomerNo = Entities.Set<CustomerCreditInsurance>().Where(y => y.CustomerId == customer.Id && y.Refactored == true).Select(y => y.RefactoredCustomerNo).FirstOrDefault(),
                    Address = customer.Address1 + " " + (customer.Address2 ?? "") + ", " + customer.City + ", " + customer.State + " " + customer.Zip
                }).FirstOrDefault();
        }

        /// <summary>
        /// Moves the duplicate customer's invoices, orders, cash, charge backs, eligibility,
        /// notes, line type history and surcharge rows to the primary customer, moves its client
        /// relationships (or closes them where the primary already has one with that client),
        /// marks the duplicate inactive and records the merge history row. Returns "Success", or
        /// text starting with "Error" when the merge could not be done; nothing is saved then.
        /// </summary>
        public string MergeCustomer(CustomerMergeModel model)
        {
            try
            {
                // A null id converts to 0. A value that is not a number throws, and the catch
                // below reports it.
                int primaryId = Convert.ToInt32(model.PrimaryCustomerId);
                int duplicateId = Convert.ToInt32(model.DuplicateCustomerId);
                var duplicate = Entities.Set<CustomerDetail>().Where(x => x.Id == duplicateId).FirstOrDefault();
                // Merging a customer into itself, or using an id that matches no row, is refused
                // before anything changes.
                if (primaryId == duplicateId || duplicate == null || !Entities.Set<CustomerDetail>().Any(x => x.Id == primaryId))
                {
                    return "Error: the primary and the duplicate customer must be two existing customers";
                }

                // Every step below only changes tracked entities, and nothing reaches the database
                // before the SaveChanges at the end.
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    foreach (var row in Entities.Set<Invoice>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<Order>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<ClientCash>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<ClientOnAccountCash>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<ClientMaturityPayment>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<ClientChargeBack>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<ClientEligibility>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<CustomerNote>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<CustLineTypeHistory>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;
                    foreach (var row in Entities.Set<SurchargeReport>().Where(x => x.CustomerId == duplicateId).ToList()) row.CustomerId = primaryId;

                    // The primary's active clients are read before the loop, so each decision uses
                    // the state from before any relationship moved.
                    var primaryClients = Entities.Set<CustomerClientRelationship>().Where(x => x.CustomerId == primaryId && x.IsActive == true).Select(x => x.ClientId).ToList();
                    foreach (var relationship in Entities.Set<CustomerClientRelationship>().Where(x => x.CustomerId == duplicateId).ToList())
                    {
                        // An active duplicate relationship with a client the primary already has
                        // active is closed instead of moved. Example: if the primary is active
                        // with client 5 and the duplicate with clients 5 and 7, client 5 is
                        // deactivated and client 7 moves.
                        if (relationship.IsActive && primaryClients.Contains(relationship.ClientId))
                        {
                            relationship.IsActive = false;
                        }
                        else
                        {
                            relationship.CustomerId = primaryId;
                            // Only the contacts of a moved relationship follow it. Contacts of a
                            // closed relationship stay on the duplicate.
                            foreach (var contact in Entities.Set<CustomerContact>().Where(x => x.CustomerClientId == relationship.Id && x.CustomerId == duplicateId).ToList()) contact.CustomerId = primaryId;
                        }
                        // Both branches stamp the merging user and the time.
                        relationship.ModifiedBy = model.CreatedBy;
                        relationship.ModifiedOn = DateTimeOffset.Now;
                    }

                    // The duplicate is deactivated, not deleted, so its row stays for the history
                    // record.
                    duplicate.IsActive = false;
                    duplicate.ModifiedBy = model.CreatedBy;
                    duplicate.ModifiedOn = DateTimeOffset.Now;

                    Entities.Set<CustomerMergeHistory>().Add(new CustomerMergeHistory()
                    {
                        MaintenanceId = model.MaintenanceId,
                        MergeDate = DateTimeOffset.Now,
                        PrimaryCustomerId = primaryId,
                        PrimaryCustomerNo = model.PrimaryCustomerNo,
                        DuplicateCustomerId = duplicateId,
                        DuplicateCustomerNo = model.DuplicateCustomerNo,
                        ActionType = model.ActionValue,
                        CreatedBy = model.CreatedBy,
                        CreatedOn = DateTimeOffset.Now
                    });
                    unitOfWork.SaveChanges();
                }
                return "Success";
            }
            catch (Exception ex)
            {
                // The caller sees only the message text, not the exception.
                return "Error: " + ex.Message;
            }
        }
    }
}
