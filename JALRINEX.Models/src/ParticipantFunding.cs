/*
 * Funding entry under a participant maintenance record: type codes, funding and fee amounts,
 * amount funded, date, reference number, approver, workflow rule id, email flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantFunding : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> Type { get; set; }
        public Nullable<int> FeeType { get; set; }
        /// <summary>
        /// FundingAmount, FeeAmount and AmountFunded are stored separately; nothing in this class
        /// derives one from the others, so a writer must set each.
        /// </summary>
        public Nullable<decimal> FundingAmount { get; set; }
        public Nullable<decimal> FeeAmount { get; set; }
        public Nullable<decimal> AmountFunded { get; set; }
        public Nullable<System.DateTimeOffset> FundDate { get; set; }
        public string ReferenceNo { get; set; }
        public bool IsEmail { get; set; }
        public Nullable<int> ApproverId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual ParticipantMaintenance ParticipantMaintenance { get; set; }
    }
}
