/*
 * One transfer entry under a ClientMaintenance. It gives the target client and sub-loan setup ids,
 * an amount and an approval flag, plus references to the related ClientDetail, ClientMaintenance
 * and SubLoanSetup objects.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientTransfer:BaseEntity
    {
        public int Id { get; set; }
        public int ClientMaintenanceId { get; set; }
        public Nullable<int> ToClientId { get; set; }
        public Nullable<int> ToSubLoanSetupId { get; set; }
        public string Notes { get; set; }
        public Nullable<decimal> TransferAmount { get; set; }
        /// <summary>
        /// Approval and activity are two separate flags, and this class ties neither one to the
        /// other.
        /// </summary>
        public bool IsApproved { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientDetail ClientDetail { get; set; }
        public virtual ClientMaintenance ClientMaintenance { get; set; }
        public virtual SubLoanSetup SubLoanSetup { get; set; }
    }
}
