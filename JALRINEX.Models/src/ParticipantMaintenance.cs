/*
 * Central record for a participant transaction, typed by ParticipantMaintenanceType and tied to a
 * client, participant and sub-loan setup. Cash, funding, loan-adjustment and transfer entries
 * point to it through their own maintenance id fields and appear here as collections. The
 * constructor gives each collection an empty set, so a new record can gather children before it is
 * stored.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ParticipantMaintenance : BaseEntity
    {
        public ParticipantMaintenance()
        {
            this.ParticipantCashes = new HashSet<ParticipantCash>();
            this.ParticipantFundings = new HashSet<ParticipantFunding>();
            this.ParticipantLoanAdjustments = new HashSet<ParticipantLoanAdjustment>();
            this.ParticipantTransfers = new HashSet<ParticipantTransfer>();
        }

        public int Id { get; set; }
        /// <summary>
        /// Non-nullable, unlike the other ids, so an unset type reads as 0.
        /// </summary>
        public int ParticipantMaintenanceTypeId { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> ParticipantId { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        public Nullable<System.DateTimeOffset> TransactionDate { get; set; }
        /// <summary>
        /// TransactionNo is free text; this class neither generates nor checks it.
        /// </summary>
        public string TransactionNo { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ClientDetail ClientDetail { get; set; }
        public virtual Participant Participant { get; set; }
        public virtual ICollection<ParticipantCash> ParticipantCashes { get; set; }
        public virtual ICollection<ParticipantFunding> ParticipantFundings { get; set; }
        public virtual ICollection<ParticipantLoanAdjustment> ParticipantLoanAdjustments { get; set; }
        public virtual ParticipantMaintenanceType ParticipantMaintenanceType { get; set; }
        public virtual ICollection<ParticipantTransfer> ParticipantTransfers { get; set; }
    }
}
