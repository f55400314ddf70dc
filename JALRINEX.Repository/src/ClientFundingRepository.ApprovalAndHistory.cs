/*
 * Moves client fundings through two approval stages, and reads finished or e-mail-ready fundings
 * back out. FundingApprovalI and FundingApprovalII each open a serializable
 * TransactionScopeUnitOfWork around a UnitOfWork on this.Entities, update the matching
 * ClientFunding rows, add a WorkFlowTransaction per changed row through WorkFlowRepository, and
 * then save the inner unit before the outer one. FundingApprovalII also posts a Transaction
 * through TransactionRepository for each funding, and it asks ClientEstimatedFeeRepository to
 * refresh estimated fees once both units are disposed. GetFundingHistory and GetEmailDetails join
 * fundings to ClientMaintenance and ClientDetail, then map the rows in memory, using FeeTypeName
 * for the fee type text.
 */
#region Namespaces

using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace JALRINEX.Repository
{
    /// <summary>
    /// This part of the client funding repository: the two approval stages, the funding history
    /// and the e-mail details. A funding moves FundingPhase1 (on request) -> FundingPhase2 (approval
    /// I) -> FundingFinalPhase (approval II, when the advance is posted).
    /// </summary>
    public partial class ClientFundingRepository
    {
        /// <summary>
        /// Returns the fundings waiting at the second approval stage, from the stored procedure
        /// that mirrors the first-stage one; the list is materialised before returning.
        /// </summary>
        public IEnumerable<ClientFundingApprovalModel> GetFundsforApprovalII()
        {
            // The procedure takes no parameters, so an empty argument array is passed.
            var param = new object[] { };
            return this.ExecuteStoredProcedure<ClientFundingApprovalModel>("EXEC [JALRINEX_SP_GetClientFungingApprovalII] ", param).ToList();
        }

        /// <summary>
        /// First approval: the selected active fundings at FundingPhase1 move to FundingPhase2 and
        /// record the approver; each move gets a workflow row.
        /// </summary>
        public ResponseModel FundingApprovalI(ApprovalModel model)
        {
            int phase1 = (int)GlobalEnums.WorkFlowRule.FundingPhase1;
            int phase2 = (int)GlobalEnums.WorkFlowRule.FundingPhase2;
            // The outer scope runs at Serializable isolation, so rows read inside it can't be
            // changed by another transaction until it ends; the inner unit works on this.Entities.
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities, true))
                {
                    // One query loads every candidate that is active, still at FundingPhase1 and
                    // listed in model.Ids. Ids that are missing, inactive or past phase 1 are
                    // skipped without error, and a duplicate id matches its row once. For example,
                    // Ids {4, 7, 9} where 7 is already at phase 2 gives two fundings.
                    var fundings = this.Entities.Set<ClientFunding>().Where(x => x.IsActive && x.WorkFlowRuleId == phase1 && model.Ids.Contains(x.Id)).ToList();
                    foreach (var funding in fundings)
                    {
                        funding.WorkFlowRuleId = phase2;
                        funding.ApproverId = model.CreatedBy;
                        funding.ModifiedBy = model.CreatedBy;
                        funding.ModifiedOn = DateTimeOffset.Now;
                        base.Update(funding);
                        // Each moved funding gets its own workflow row that points back to it
                        // through WorkFlowForId, and that row is added inside the same transaction
                        // scope.
                        this.WorkFlowRepository.Save(new WorkFlowTransaction { WorkFlowRuleId = phase2, WorkFlowId = (int)GlobalEnums.WorkFlow.Funding, WorkFlowForId = funding.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = model.CreatedBy, CreatedOn = DateTimeOffset.Now }, true);
                    }
                    // The context is saved first and the outer unit second; if an exception is
                    // thrown before then, both using blocks dispose the units without the outer
                    // save.
                    unitOfWork.SaveChanges();
                    transactionUnitOfWork.SaveChanges();
                    // Status is 1 when at least one funding moved and 0 when none did. The message
                    // carries the count, e.g. "2 Client Fund(s) Approved Successfully".
                    return new ResponseModel { Id = 0, Message = fundings.Count + " Client Fund(s) Approved Successfully", Status = fundings.Count > 0 ? 1 : 0 };
                }
            }
        }

        /// <summary>
        /// Second approval: stores the amount funded, fund date and reference, moves each funding to
        /// FundingFinalPhase and posts the advance (and the wire/ACH fee) as a client funding
        /// transaction on the funding's sub-loan; estimated fees are refreshed afterwards.
        /// </summary>
        public ResponseModel FundingApprovalII(IEnumerable<ClientFundingApprovalIIModel> model)
        {
            int phase2 = (int)GlobalEnums.WorkFlowRule.FundingPhase2;
            int finalPhase = (int)GlobalEnums.WorkFlowRule.FundingFinalPhase;
            // Counts only the fundings actually moved, so skipped items don't inflate the result.
            int count = 0;
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities, true))
                {
                    foreach (var item in model)
                    {
                        // Each item is looked up on its own. The inner joins need the funding's
                        // maintenance row and that row's sub-loan, so a funding without either, or
                        // no longer at FundingPhase2, yields null.
                        var row = (from funding in this.Entities.Set<ClientFunding>().Where(x => x.IsActive && x.Id == item.Id && x.WorkFlowRuleId == phase2)
                                   join maintenance in this.Entities.Set<ClientMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                                   join subLoan in this.Entities.Set<SubLoanSetup>() on maintenance.SubLoanSetupId equals subLoan.Id
                                   select new { funding, maintenance.ClientId, maintenance.SubLoanSetupId, subLoan.SubLoanType }).FirstOrDefault();
                        if (row == null)
                        {
                            // A skipped item leaves count unchanged and raises no error.
                            continue;
                        }
                        // The funded amount comes from the request rather than the funding's
                        // requested FundingAmount, and the same value is posted as ClientAdvances
                        // below.
                        row.funding.AmountFunded = item.AmountFunded;
                        row.funding.FundDate = item.FundDate;
                        row.funding.ReferenceNo = item.ReferenceNo;
                        row.funding.WorkFlowRuleId = finalPhase;
                        row.funding.ModifiedBy = item.CreatedBy;
                        row.funding.ModifiedOn = DateTimeOffset.Now;
                        base.Update(row.funding);
                        this.WorkFlowRepository.Save(new WorkFlowTransaction { WorkFlowRuleId = finalPhase, WorkFlowId = (int)GlobalEnums.WorkFlow.Funding, WorkFlowForId = row.funding.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = item.CreatedBy, CreatedOn = DateTimeOffset.Now }, true);
                        // The posted transaction links back to the funding through TypeValue and
                        // takes its client and sub-loan from the maintenance row. It carries the
                        // funding's stored fee amount and fee type, so the advance and its fee go
                        // in one row. SubLoanType fills both SubLoanTypeId and SubType.
                        this.TransactionRepository.Save(new Transaction
                        {
                            TypeId = (int)GlobalEnums.TransactionType.ClientFunding,
                            TypeValue = row.funding.Id,
                            ClientId = row.ClientId,
                            SubLoanSetupId = row.SubLoanSetupId,
                            SubLoanTypeId = row.SubLoanType,
                            SubType = row.SubLoanType,
                            ClientAdvances = item.AmountFunded,
                            Fees = row.funding.FeeAmount,
                            FeeType = row.funding.FeeType,
                            RemittanceAdvice = item.ReferenceNo,
                            Notes = row.funding.Notes,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = item.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        }, true);
                        count++;
                    }
                    // Saved once after the loop, so every item's changes go in the same save.
                    unitOfWork.SaveChanges();
                    transactionUnitOfWork.SaveChanges();
                }
            }
            // Called after both using blocks have closed, outside the transaction scope, and
            // called even when count is 0.
            this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();
            return new ResponseModel { Id = 0, Message = count + " Client Fund(s) Funded Successfully", Status = count > 0 ? 1 : 0 };
        }

        /// <summary>
        /// Fundings that completed the final stage, filtered by client, fee type (0 = all) and
        /// fund date range, newest first.
        /// </summary>
        public IEnumerable<FundingHistoryListModel> GetFundingHistory(FundingHistorySearchModel model)
        {
            int finalPhase = (int)GlobalEnums.WorkFlowRule.FundingFinalPhase;
            // A filter left at 0 or null is skipped inside the query: FeeType 0 keeps all fee
            // types, ClientId 0 keeps all clients, and a null date leaves that end open. Both date
            // bounds are inclusive against FundDate, and the inner joins drop fundings whose
            // maintenance or client row is missing.
            var rows = (from funding in this.Entities.Set<ClientFunding>().Where(x => x.IsActive && x.WorkFlowRuleId == finalPhase
                            && (model.FeeType == 0 || x.FeeType == model.FeeType)
                            && (model.StartDate == null || x.FundDate >= model.StartDate)
                            && (model.EndDate == null || x.FundDate <= model.EndDate))
                        join maintenance in this.Entities.Set<ClientMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                        join client in this.Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)client.Id
                        where model.ClientId == 0 || client.Id == model.ClientId
                        orderby funding.FundDate descending
                        select new { funding.Id, ClientId = client.Id, client.CompanyName, funding.FundDate, funding.AmountFunded, funding.ReferenceNo, funding.FeeType }).ToList();
            // Mapping happens after ToList because FeeTypeName is a C# method the query provider
            // can't translate. A null AmountFunded shows as 0.
            return rows.Select(x => new FundingHistoryListModel
            {
                Id = x.Id,
                ClientId = x.ClientId,
                ClientName = x.CompanyName,
                TransactionDate = x.FundDate,
                AmountApproved = x.AmountFunded ?? 0,
                ReferenceNumber = x.ReferenceNo,
                TypeId = x.FeeType,
                TypeName = FeeTypeName(x.FeeType)
            }).ToList();
        }

        /// <summary>
        /// One e-mail row per e-mail-enabled active contact of the client of each selected funding
        /// that asks for an e-mail; clients flagged IsNotEmail get none.
        /// </summary>
        public IEnumerable<FundingEmailModel> GetEmailDetails(int[] findingIds)
        {
            // findingIds holds funding ids. Each funding yields one row per matching contact, so a
            // client with three e-mail contacts gives three rows for one funding, and a client
            // with none gives no row.
            var rows = (from funding in this.Entities.Set<ClientFunding>().Where(x => x.IsEmail && findingIds.Contains(x.Id))
                        join maintenance in this.Entities.Set<ClientMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                        join client in this.Entities.Set<ClientDetail>().Where(x => !x.IsNotEmail) on maintenance.ClientId equals (int?)client.Id
                        join contact in this.Entities.Set<ClientContact>().Where(x => x.IsActive && x.IsEmail) on client.Id equals contact.ClientId
                        select new { funding.Id, client.CompanyName, contact.FirstName, contact.LastName, contact.Email, funding.FundingAmount, funding.FeeType }).ToList();
            // The names are joined with a space and then trimmed, so a missing first or last name
            // leaves no stray space. Amount is the requested FundingAmount, not AmountFunded.
            return rows.Select(x => new FundingEmailModel
            {
                Id = x.Id,
                Name = x.CompanyName,
                ContactName = (x.FirstName + " " + x.LastName).Trim(),
                Email = x.Email,
                Amount = x.FundingAmount,
                FeeType = FeeTypeName(x.FeeType)
            }).ToList();
        }

        /// <summary>
        /// Display text of a ClientMaintenanceFeeType value (its Description attribute).
        /// </summary>
        internal static string FeeTypeName(int? feeType)
        {
            // A null, or a number that isn't defined in ClientMaintenanceFeeType, returns an empty
            // string instead of failing the reflection below.
            if (feeType == null || !Enum.IsDefined(typeof(GlobalEnums.ClientMaintenanceFeeType), feeType.Value))
            {
                return string.Empty;
            }
            // Reflection finds the enum member's field by its name, and its Description attribute
            // supplies the text; a member without one shows its own name.
            var field = typeof(GlobalEnums.ClientMaintenanceFeeType).GetField(((GlobalEnums.ClientMaintenanceFeeType)feeType.Value).ToString());
            var description = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return description == null ? field.Name : description.Description;
        }
    }
}
