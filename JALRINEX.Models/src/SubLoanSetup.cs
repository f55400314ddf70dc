/*
 * Entity holding one sub-loan's terms for a client: credit limit, rates, fee settings, participant
 * details, key dates, a workflow link and audit fields. The constructor fills its four child
 * collections with empty sets, so client transfers, participant transfers, schedule dates and
 * transactions can be added at once. Most terms are nullable, while ClientId, SubLoanType and
 * CreatedBy are plain ints that read 0 when unset.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class SubLoanSetup : BaseEntity
    {
        public SubLoanSetup()
        {
            this.ClientTransfers = new HashSet<ClientTransfer>();
            this.ParticipantTransfers = new HashSet<ParticipantTransfer>();
            this.SubLoanSetupDates = new HashSet<SubLoanSetupDate>();
            this.Transactions = new HashSet<Transaction>();
        }
    
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int SubLoanType { get; set; }

        public Nullable<decimal> LineCreditLimit { get; set; }
        public Nullable<decimal> AdvanceRate { get; set; }
        public Nullable<decimal> InterestRate { get; set; }
        /// <summary>
        /// The interest rate and fee types are strings here, while CollectionDaysType and
        /// CollectedFundsRateType further down are nullable ints.
        /// </summary>
        public string InterestRateType { get; set; }
        public Nullable<decimal> MinimumInterestRate { get; set; }
        public Nullable<decimal> MinimumInterestFee { get; set; }
        public string InterestFeeType { get; set; }
        public string CollateralType { get; set; }

        public Nullable<int> ParticipantId { get; set; }
        public Nullable<int> ParticipantLoanTypeId { get; set; }
        public string ParticipantLoanNo { get; set; }
        public string SubLoanNo { get; set; }

        public Nullable<int> InterestCalcDays { get; set; }
        /// <summary>
        /// These dates use DateTimeOffset, so each keeps the offset it was stored with.
        /// </summary>
        public Nullable<System.DateTimeOffset> ContractDate { get; set; }
        public Nullable<System.DateTimeOffset> SettlementDate { get; set; }
        public Nullable<System.DateTimeOffset> InterestDueDate { get; set; }
        public Nullable<System.DateTimeOffset> MaturityDate { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, so a sub-loan can exist without a workflow rule.
        /// </summary>
        public Nullable<int> WorkFlowRuleId { get; set; }
        public bool IsMasterLoan { get; set; }
        public int CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<System.DateTimeOffset> ApprovedDate { get; set; }

        public Nullable<int> CollectionDays { get; set; }
        public Nullable<int> CollectionDaysType { get; set; }

        public Nullable<decimal> CollectedFundsRate { get; set; }
        public Nullable<int> CollectedFundsRateType { get; set; }


        public virtual ICollection<ClientTransfer> ClientTransfers { get; set; }
        public virtual ICollection<ParticipantTransfer> ParticipantTransfers { get; set; }
        /// <summary>
        /// Holds SubLoanSetupDate rows, each of which carries its own SubLoanSetupId and
        /// SubLoanSetup reference.
        /// </summary>
        public virtual ICollection<SubLoanSetupDate> SubLoanSetupDates { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
    }
}
