/*
 * Entity row for one funding event under a client maintenance record: available amount, funding
 * amount, fee and amount funded, with fund date, notes, reference number, approver and workflow
 * rule. IsContingentType pairs with the optional ContingentId. The amounts are nullable and are
 * not derived from one another in this class.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientFunding : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> FeeType { get; set; }
        public Nullable<decimal> AvailableAmount { get; set; }
        public Nullable<decimal> FundingAmount { get; set; }
        public Nullable<decimal> FeeAmount { get; set; }
        public Nullable<decimal> AmountFunded { get; set; }
        public Nullable<System.DateTimeOffset> FundDate { get; set; }
        public string Notes { get; set; }
        public string ReferenceNo { get; set; }
        public bool IsEmail { get; set; }
        public Nullable<int> ApproverId { get; set; }
        public bool IsContingentType { get; set; }
        public Nullable<int> ContingentId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
         public virtual ClientMaintenance ClientMaintenance { get; set; }
    }
}
