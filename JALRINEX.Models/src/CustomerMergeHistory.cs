/*
 * Entity that logs one customer merge: the primary and duplicate customers by id and number, an
 * action type, the merge date and creation stamps. It links to its maintenance record through
 * MaintenanceId and CustomerMaintenance.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerMergeHistory : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<DateTimeOffset> MergeDate { get; set; }
        public Nullable<int> PrimaryCustomerId { get; set; }
        public string PrimaryCustomerNo { get; set; }
        public Nullable<int> DuplicateCustomerId { get; set; }
        public string DuplicateCustomerNo { get; set; }
        public Nullable<int> ActionType { get; set; }
        /// <summary>
        /// It has created fields but no modified fields.
        /// </summary>
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<DateTimeOffset> CreatedOn { get; set; }

        public virtual CustomerMaintenance CustomerMaintenance { get; set; }
    }
}
