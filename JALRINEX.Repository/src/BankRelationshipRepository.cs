/*
 * Saves, soft-deletes, approves and lists bank relationship records through the Entity Framework
 * base repository, with every step sharing the one context made in the constructor. Save, Delete
 * and Approve each wrap their changes in a UnitOfWork on that context and commit once at the end.
 * GetBankRelationshipList filters active records by type id and value, then joins the creating and
 * approving users to build display rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class BankRelationshipRepository : EntityFrameworkRepository<BankRelationship, int>, IBankRelationshipRepository
    {
        public DbContext Entities { get; set; }

        /// <summary>
        /// Points both Entities and the base DbContext at the same new context, so the base
        /// Create/Update calls and the queries here work on one instance.
        /// </summary>
        public BankRelationshipRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public int Save(BankRelationship BankRelationship)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // An Id above zero is treated as an existing row and updated; zero or a negative
                // Id creates a new row.
                if (BankRelationship.Id > 0)
                {
                    Update(BankRelationship, true);
                }
                else
                {
                    Create(BankRelationship);

                }
                unitOfWork.SaveChanges();
                return BankRelationship.Id;
            }
        }
        public void Delete(int[] ids)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // Ids with no matching row are ignored; an empty array updates nothing, but
                // SaveChanges still runs.
                var BankRelationships = Entities.Set<BankRelationship>().Where(bankdetail => ids.Contains(bankdetail.Id));
                foreach (var record in BankRelationships)
                {
                    // Rows are kept and flagged inactive, so GetBankRelationshipList, which
                    // filters on IsActive, no longer returns them.
                    record.IsActive = false;
                    Update(record, true);
                }
                unitOfWork.SaveChanges();
            }
        }
        public BankRelationship GetBankRelationshipInfoById(int id)
        {
            return GetById(id);
        }
        public void Approve(int[] ids, int userid)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                var BankRelationships = Entities.Set<BankRelationship>().Where(bankdetail => ids.Contains(bankdetail.Id));
                foreach (var record in BankRelationships)
                {
                    record.WorkFlowRuleId = 6; //Pending Approval To Approved
                    record.ModifiedBy = userid;
                    record.ApprovedBy = userid;
                    record.ApprovedOn = DateTimeOffset.Now;
                    Update(record, true);
                }
                unitOfWork.SaveChanges();
            }
        }
        public IEnumerable<BankRelationShipLiteModel> GetBankRelationshipList(int BankRelationshipTypeValue, int BankRelationshipTypeId)
        {
            // Only the Where runs in the database; ToList loads the matches, and the joins with
            // User then run in memory. The inner join on CreatedBy drops rows whose creator has no
            // User, while the left join on ApprovedBy keeps unapproved rows with app set to null.
            return (from bankrelationship in Entities.Set<BankRelationship>().Where(x => x.BankRelationShipTypeId == BankRelationshipTypeId && x.BankRelationShipTypeValue == BankRelationshipTypeValue && x.IsActive == true).ToList()
                    join user in Entities.Set<User>() on bankrelationship.CreatedBy equals user.Id
                    join userApproved in Entities.Set<User>() on bankrelationship.ApprovedBy equals userApproved.Id into approveuser
                    from app in approveuser.DefaultIfEmpty()
                    select new BankRelationShipLiteModel
                    {
                        // Rule 5 gives "P" with the created date and the creator's name; any other
                        // rule gives "A" with the approval date and the approver's name, or "" if
                        // there is none. PaymentType 1 shows "Wire", and every other value shows
                        // "ACH".
                        Id = bankrelationship.Id,
                        ApprovalStatus = bankrelationship.WorkFlowRuleId == 5 ?  "P" : "A",
                        Date = bankrelationship.WorkFlowRuleId == 5 ? String.Format("{0:MM/dd/yyyy}", bankrelationship.CreatedOn) : String.Format("{0:MM/dd/yyyy}", bankrelationship.ApprovedOn),
                        User = bankrelationship.WorkFlowRuleId == 5 ? user.Name : app != null ? app.Name : "",
                        BankName = bankrelationship.BankName,
                        ABARoutingNo = bankrelationship.ABARouting,
                        CreditTo = bankrelationship.CreditTo,
                        AccountNo = bankrelationship.AccountNumber,
                        PaymentType = bankrelationship.PaymentType == 1 ? "Wire" : "ACH"
                    });
        }
    }
}
