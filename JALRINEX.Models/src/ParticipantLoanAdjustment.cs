/*
 * Loan adjustment under a participant maintenance record, carrying adjustment type and fee type
 * ids, an amount and notes, with audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantLoanAdjustment : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> AdjustmentTypeId { get; set; }
        public Nullable<int> FeeTypeId { get; set; }
        /// <summary>
        /// A null amount stays null through any lifted addition, so totals over adjustments have to
        /// handle it.
        /// </summary>
        public Nullable<decimal> LoanAdjustmentAmount { get; set; }
        public string Notes { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ParticipantMaintenance ParticipantMaintenance { get; set; }
    }
}
