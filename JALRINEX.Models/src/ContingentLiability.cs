/*
 * One contingent liability recorded under a ClientMaintenance. It holds a control number,
 * beneficiary, collateral text, amount, a fee breakdown, issue and expiration dates, and a
 * workflow rule id. It stores values only.
 */
using System;

namespace JALRINEX.Models
{
    public class ContingentLiability:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> LiabilityTypeId { get; set; }
        public string ControlNumber { get; set; }
        public string Beneficiary { get; set; }
        public string Collateral { get; set; }
        public Nullable<decimal> LiabilityAmount { get; set; }
        public Nullable<decimal> IssuanceFee { get; set; }
        public Nullable<int> IssuanceFeeMonths { get; set; }
        public Nullable<decimal> IssuanceFeePercent { get; set; }
        public Nullable<decimal> DocumentationFee { get; set; }
        public Nullable<decimal> AmendmentFee { get; set; }
        /// <summary>
        /// TotalFee is stored as its own value. Nothing here works it out from the issuance,
        /// documentation and amendment fees, so it changes only when it is set.
        /// </summary>
        public Nullable<decimal> TotalFee { get; set; }
        public Nullable<System.DateTimeOffset> IssueDate { get; set; }
        public Nullable<System.DateTimeOffset> ExpirationDate { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// A bare nullable id, with no navigation property for it declared in this class.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ClientMaintenance ClientMaintenance { get; set; }

    }
}
