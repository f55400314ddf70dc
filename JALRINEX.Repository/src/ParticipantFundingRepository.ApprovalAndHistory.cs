/*
 * Lists participant fundings waiting at either approval stage, moves chosen ones through both
 * stages, and reads finished fundings and their e-mail recipients. Each query reaches the
 * participant, client and sub-loan through the funding's maintenance row. Each one loads its rows
 * with ToList and only then fills in the enum and fee type names, because LINQ to Entities cannot
 * translate those calls. Both approvals run a serializable transaction scope around a unit of work
 * that keeps the repository context, and save through base.Update, WorkFlowRepository and
 * TransactionRepository inside it. Only active fundings at the expected phase are changed, so
 * stale or unknown ids are skipped and are not counted.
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
    /// This part of the participant funding repository: the two approval stages, the funding
    /// history and the e-mail details. A funding moves ParticipantFundingPhase1 (on request) ->
    /// ParticipantFundingPhase2 (approval I) -> ParticipantFundingFinalPhase (approval II, when the
    /// funding is posted).
    /// </summary>
    public partial class ParticipantFundingRepository
    {
        /// <summary>
        /// Fundings waiting for the first approval stage.
        /// </summary>
        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalI()
        {
            return GetParticipantFundsAt((int)GlobalEnums.WorkFlowRule.ParticipantFundingPhase1);
        }

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII()
        {
            return GetParticipantFundsAt((int)GlobalEnums.WorkFlowRule.ParticipantFundingPhase2);
        }

        /// <summary>
        /// Active participant fundings at one workflow rule, with participant, client, sub-loan and
        /// first approver, newest first.
        /// </summary>
        private IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsAt(int workFlowRuleId)
        {
            // Inner joins drop any funding whose maintenance, participant or client row is
            // missing. The sub-loan and approver are left joins, so a funding with neither still
            // appears, with null LoanNo and ApproverName. The (int?) casts give both join keys the
            // same nullable type, and a null foreign key never matches. Sorting uses the
            // maintenance transaction date, not the funding's own dates.
            var rows = (from funding in this.Entities.Set<ParticipantFunding>().Where(x => x.IsActive && x.WorkFlowRuleId == workFlowRuleId)
                        join maintenance in this.Entities.Set<ParticipantMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                        join participant in this.Entities.Set<Participant>() on maintenance.ParticipantId equals (int?)participant.Id
                        join client in this.Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)client.Id
                        join subLoan in this.Entities.Set<SubLoanSetup>() on maintenance.SubLoanSetupId equals (int?)subLoan.Id into subLoans
                        from subLoan in subLoans.DefaultIfEmpty()
                        join approver in this.Entities.Set<User>() on funding.ApproverId equals (int?)approver.Id into approvers
                        from approver in approvers.DefaultIfEmpty()
                        orderby maintenance.TransactionDate descending
                        select new { funding, maintenance.TransactionDate, ParticipantId = participant.Id, participant.ParticipantName, ClientId = client.Id, client.CompanyName, subLoan.SubLoanNo, ApproverName = approver.Name }).ToList();
            // Mapping runs on the rows already loaded. A null Type gives a null MaintenanceType,
            // and a Type with no PaymentType_ParticipantCash member is printed as its number.
            return rows.Select(x => new ParticipantFundingApprovalModel
            {
                Id = x.funding.Id,
                MaintenanceId = x.funding.MaintenanceId,
                ParticipantId = x.ParticipantId,
                ParticipantName = x.ParticipantName,
                ClientId = x.ClientId,
                ClientName = x.CompanyName,
                LoanNo = x.SubLoanNo,
                TransactionDate = x.TransactionDate,
                MaintenanceType = x.funding.Type.HasValue ? ((GlobalEnums.PaymentType_ParticipantCash)x.funding.Type.Value).ToString() : null,
                FundingAmount = x.funding.FundingAmount,
                FeeAmount = x.funding.FeeAmount,
                FeeType = x.funding.FeeType,
                FeeTypeName = ClientFundingRepository.FeeTypeName(x.funding.FeeType),
                AmountFunded = x.funding.AmountFunded,
                FundDate = x.funding.FundDate,
                ReferenceNo = x.funding.ReferenceNo,
                ApproverId = x.funding.ApproverId,
                ApproverName = x.ApproverName
            }).ToList();
        }

        /// <summary>
        /// First approval: the selected active fundings at phase 1 move to phase 2 and record the
        /// approver; each move gets a workflow row.
        /// </summary>
        public ResponseModel FundingApprovalI(ApprovalModel model)
        {
            int phase1 = (int)GlobalEnums.WorkFlowRule.ParticipantFundingPhase1;
            int phase2 = (int)GlobalEnums.WorkFlowRule.ParticipantFundingPhase2;
            // Serializable isolation keeps the rows read here locked against change until the
            // scope ends, so two approvals of the same fundings cannot both see them at phase 1
            // and both move them.
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                // keepContext is true, so disposing this unit of work leaves Entities open for
                // later calls on the repository. It is disposed before the outer scope, which
                // commits or rolls back last.
                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities, true))
                {
                    // Only fundings in model.Ids that are still active and at phase 1 are moved.
                    // An id that was already approved, is inactive or is unknown is ignored, and
                    // an empty list moves nothing.
                    var fundings = this.Entities.Set<ParticipantFunding>().Where(x => x.IsActive && x.WorkFlowRuleId == phase1 && model.Ids.Contains(x.Id)).ToList();
                    foreach (var funding in fundings)
                    {
                        funding.WorkFlowRuleId = phase2;
                        funding.ApproverId = model.CreatedBy;
                        funding.ModifiedBy = model.CreatedBy;
                        funding.ModifiedOn = DateTimeOffset.Now;
                        base.Update(funding);
                        this.WorkFlowRepository.Save(new WorkFlowTransaction { WorkFlowRuleId = phase2, WorkFlowId = (int)GlobalEnums.WorkFlow.ParticipantFunding, WorkFlowForId = funding.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = model.CreatedBy, CreatedOn = DateTimeOffset.Now }, true);
                    }
                    // The context writes its changes inside the ambient transaction first, and
                    // Complete only marks the scope. The commit happens when the scope is
                    // disposed. If SaveChanges throws, Complete never runs and everything rolls
                    // back, including the workflow rows.
                    unitOfWork.SaveChanges();
                    transactionUnitOfWork.SaveChanges();
                    // The return sits inside the usings, so disposal, and with it the commit,
                    // still happens. Example: 3 ids are sent and 1 is already at phase 2, giving
                    // "2 Participant Fund(s) Approved Successfully" with Status 1. If none match,
                    // the count is 0 and Status is 0.
                    return new ResponseModel { Id = 0, Message = fundings.Count + " Participant Fund(s) Approved Successfully", Status = fundings.Count > 0 ? 1 : 0 };
                }
            }
        }

        /// <summary>
        /// Second approval: stores the amount funded, fund date and reference, moves each funding to
        /// the final phase and posts it as a participant funding transaction on the sub-loan;
        /// participant estimated fees are refreshed afterwards.
        /// </summary>
        public ResponseModel FundingApprovalII(IEnumerable<ParticipantFundingApprovalIIModel> model)
        {
            int phase2 = (int)GlobalEnums.WorkFlowRule.ParticipantFundingPhase2;
            int finalPhase = (int)GlobalEnums.WorkFlowRule.ParticipantFundingFinalPhase;
            int count = 0;
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities, true))
                {
                    foreach (var item in model)
                    {
                        // Each item is looked up on its own. The sub-loan is a left join, so a
                        // maintenance without a sub-loan still posts, with null SubLoanSetupId and
                        // SubLoanType. The (int?) cast lets that null pass.
                        var row = (from funding in this.Entities.Set<ParticipantFunding>().Where(x => x.IsActive && x.Id == item.Id && x.WorkFlowRuleId == phase2)
                                   join maintenance in this.Entities.Set<ParticipantMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                                   join subLoan in this.Entities.Set<SubLoanSetup>() on maintenance.SubLoanSetupId equals (int?)subLoan.Id into subLoans
                                   from subLoan in subLoans.DefaultIfEmpty()
                                   select new { funding, maintenance.ClientId, maintenance.ParticipantId, maintenance.SubLoanSetupId, SubLoanType = (int?)subLoan.SubLoanType }).FirstOrDefault();
                        // An item whose funding is inactive, unknown or not at phase 2 is skipped
                        // silently and does not add to count.
                        if (row == null)
                        {
                            continue;
                        }
                        // The entered amount funded may differ from the requested FundingAmount,
                        // which is left as it was. The ledger row below takes the entered amount
                        // as the client advance and the fee stored with the request.
                        row.funding.AmountFunded = item.AmountFunded;
                        row.funding.FundDate = item.FundDate;
                        row.funding.ReferenceNo = item.ReferenceNo;
                        row.funding.WorkFlowRuleId = finalPhase;
                        row.funding.ModifiedBy = item.CreatedBy;
                        row.funding.ModifiedOn = DateTimeOffset.Now;
                        base.Update(row.funding);
                        this.WorkFlowRepository.Save(new WorkFlowTransaction { WorkFlowRuleId = finalPhase, WorkFlowId = (int)GlobalEnums.WorkFlow.ParticipantFunding, WorkFlowForId = row.funding.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = item.CreatedBy, CreatedOn = DateTimeOffset.Now }, true);
                        this.TransactionRepository.Save(new Transaction
                        {
                            TypeId = (int)GlobalEnums.TransactionType.ParticipantFunding,
                            TypeValue = row.funding.Id,
                            ClientId = row.ClientId,
                            ParticipantId = row.ParticipantId,
                            SubLoanSetupId = row.SubLoanSetupId,
                            SubLoanTypeId = row.SubLoanType,
                            ClientAdvances = item.AmountFunded,
                            Fees = row.funding.FeeAmount,
                            FeeType = row.funding.FeeType,
                            RemittanceAdvice = item.ReferenceNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = item.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        }, true);
                        // Only fundings that were posted are counted.
                        count++;
                    }
                    // The order matches approval I: the context saves inside the scope, then
                    // Complete lets the scope commit when it is disposed.
                    unitOfWork.SaveChanges();
                    transactionUnitOfWork.SaveChanges();
                }
            }
            // This runs after both usings end, so after the commit and outside the transaction. It
            // runs even when count is 0, and if it throws, the approvals stay saved.
            this.ParticipantEstimatedFeeRepository.UpdateParticipantEstimatedFee();
            // Example: 2 items posted out of 3 gives "2 Participant Fund(s) Funded Successfully"
            // with Status 1.
            return new ResponseModel { Id = 0, Message = count + " Participant Fund(s) Funded Successfully", Status = count > 0 ? 1 : 0 };
        }

        /// <summary>
        /// Participant fundings that completed the final stage, filtered by client, fee type
        /// (0 = all) and fund date range, newest first.
        /// </summary>
        public IEnumerable<FundingHistoryListModel> GetParticipantFundingHistory(FundingHistorySearchModel model)
        {
            int finalPhase = (int)GlobalEnums.WorkFlowRule.ParticipantFundingFinalPhase;
            // FeeType 0 and ClientId 0 mean all. A null StartDate or EndDate leaves that end open,
            // and both bounds include their own date. When a bound is given, fundings with no
            // FundDate fail the comparison and drop out. Example: a StartDate only returns
            // fundings from that date onward.
            var rows = (from funding in this.Entities.Set<ParticipantFunding>().Where(x => x.IsActive && x.WorkFlowRuleId == finalPhase
                            && (model.FeeType == 0 || x.FeeType == model.FeeType)
                            && (model.StartDate == null || x.FundDate >= model.StartDate)
                            && (model.EndDate == null || x.FundDate <= model.EndDate))
                        join maintenance in this.Entities.Set<ParticipantMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                        join participant in this.Entities.Set<Participant>() on maintenance.ParticipantId equals (int?)participant.Id
                        join client in this.Entities.Set<ClientDetail>() on maintenance.ClientId equals (int?)client.Id
                        where model.ClientId == 0 || client.Id == model.ClientId
                        orderby funding.FundDate descending
                        select new { funding.Id, ClientId = client.Id, client.CompanyName, ParticipantId = participant.Id, participant.ParticipantName, funding.FundDate, funding.AmountFunded, funding.ReferenceNo, funding.FeeType }).ToList();
            return rows.Select(x => new FundingHistoryListModel
            {
                Id = x.Id,
                ClientId = x.ClientId,
                ClientName = x.CompanyName,
                ParticipantId = x.ParticipantId,
                ParticipantName = x.ParticipantName,
                TransactionDate = x.FundDate,
                AmountApproved = x.AmountFunded ?? 0,
                ReferenceNumber = x.ReferenceNo,
                TypeId = x.FeeType,
                TypeName = ClientFundingRepository.FeeTypeName(x.FeeType)
            }).ToList();
        }

        /// <summary>
        /// One e-mail row per e-mail-enabled active contact of the participant of each selected
        /// funding that asks for an e-mail.
        /// </summary>
        public IEnumerable<FundingEmailModel> GetEmailDetails(int[] findingIds)
        {
            // The contact join yields one row per active, e-mail-enabled contact. A funding whose
            // participant has two such contacts gives two rows, and one with none gives no row.
            // Ids not found, or fundings with IsEmail off, are dropped.
            var rows = (from funding in this.Entities.Set<ParticipantFunding>().Where(x => x.IsEmail && findingIds.Contains(x.Id))
                        join maintenance in this.Entities.Set<ParticipantMaintenance>() on funding.MaintenanceId equals (int?)maintenance.Id
                        join participant in this.Entities.Set<Participant>() on maintenance.ParticipantId equals (int?)participant.Id
                        join contact in this.Entities.Set<ParticipantContact>().Where(x => x.IsActive && x.IsEmail) on participant.Id equals contact.ParticipantId
                        select new { funding.Id, participant.ParticipantName, contact.ContactName, contact.ContactEmail, funding.FundingAmount, funding.FeeType }).ToList();
            return rows.Select(x => new FundingEmailModel
            {
                Id = x.Id,
                Name = x.ParticipantName,
                ContactName = x.ContactName,
                Email = x.ContactEmail,
                Amount = x.FundingAmount,
                FeeType = ClientFundingRepository.FeeTypeName(x.FeeType)
            }).ToList();
        }
    }
}
