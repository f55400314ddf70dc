/*
 * The parent record for one client maintenance transaction. It holds the header fields and one
 * collection for each kind of child entry, such as loan adjustments, transfers and contingent
 * liabilities. Some of those child classes, including ClientLoanAdjustment, ClientTransfer and
 * ContingentLiability, point back to it through a ClientMaintenance reference. The class has no
 * logic, and its constructor only makes every child collection start out empty.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientMaintenance:BaseEntity
    {
        /// <summary>
        /// Each of the eleven collections is set to an empty HashSet, so code can add children to a
        /// new instance at once without a null check. The public setters still let a caller replace
        /// a set later.
        /// </summary>
        public ClientMaintenance()
        {
            this.ClientChargeBacks = new HashSet<ClientChargeBack>();
            this.ClientCollateralAdjustments = new HashSet<ClientCollateralAdjustment>();
            this.ClientFundings = new HashSet<ClientFunding>();
            this.ClientLoanAdjustments = new HashSet<ClientLoanAdjustment>();
            this.ClientTransfers = new HashSet<ClientTransfer>();
            this.ContingentLiabilities = new HashSet<ContingentLiability>();
            this.InvoiceTermChanges = new HashSet<InvoiceTermChange>();
            this.ClientOnAccountCashes = new HashSet<ClientOnAccountCash>();
            this.ClientEligibilities = new HashSet<ClientEligibility>();
            this.ClientCashes = new HashSet<ClientCash>();
            this.ClientMaturityPayments = new HashSet<ClientMaturityPayment>();
        }
    
        public int Id { get; set; }
        /// <summary>
        /// This is not nullable, so it reads 0 until it is set, and only the number is held here,
        /// with no ClientMaintenanceType reference declared.
        /// </summary>
        public int MaintenanceTypeId { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<System.DateTimeOffset> TransactionDate { get; set; }
        public string TransactionNo { get; set; }
        /// <summary>
        /// Unlike ClientId this is not nullable, so a new instance holds 0 here until a sub-loan
        /// setup is assigned.
        /// </summary>
        public int SubLoanSetupId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ICollection<ClientChargeBack> ClientChargeBacks { get; set; }
        public virtual ICollection<ClientCollateralAdjustment> ClientCollateralAdjustments { get; set; }
        public virtual ICollection<ClientFunding> ClientFundings { get; set; }
        public virtual ICollection<ClientLoanAdjustment> ClientLoanAdjustments { get; set; }
        public virtual ICollection<ClientTransfer> ClientTransfers { get; set; }
        public virtual ICollection<ContingentLiability> ContingentLiabilities { get; set; }
        public virtual ICollection<InvoiceTermChange> InvoiceTermChanges { get; set; }
        public virtual ICollection<ClientOnAccountCash> ClientOnAccountCashes { get; set; }
       
        public virtual ICollection<ClientEligibility> ClientEligibilities { get; set; }
        public virtual ICollection<ClientCash> ClientCashes { get; set; }
        public virtual ICollection<ClientMaturityPayment> ClientMaturityPayments { get; set; }
    }
}
