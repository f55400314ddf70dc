/*
 * Transfer from a participant maintenance record to a target client and sub-loan setup, with
 * amount, notes, an approval flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantTransfer : BaseEntity
    {
        public int Id { get; set; }
        public int ParticipantMaintenanceId { get; set; }
        public Nullable<int> ToClientId { get; set; }
        /// <summary>
        /// ToSubLoanSetupId is a non-nullable int while ToClientId is nullable, so a transfer
        /// always carries a sub-loan id, 0 if unset.
        /// </summary>
        public int ToSubLoanSetupId { get; set; }
        public string Notes { get; set; }
        public Nullable<decimal> TransferAmount { get; set; }
        public bool IsApproved { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ClientDetail ClientDetail { get; set; }
        public virtual ParticipantMaintenance ParticipantMaintenance { get; set; }
        public virtual SubLoanSetup SubLoanSetup { get; set; }
    }
}
