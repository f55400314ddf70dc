/*
 * A single loan adjustment amount, with its type ids and notes, attached to a ClientMaintenance
 * entry. The class holds data only and computes nothing.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientLoanAdjustment:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<int> AdjustmentTypeId { get; set; }
        public Nullable<int> FeeTypeId { get; set; }
        /// <summary>
        /// This is nullable, so an adjustment saved without an amount stays null rather than zero,
        /// and any sum over adjustments has to allow for that. MaintenanceId and the
        /// ClientMaintenance reference are not kept in step by this class.
        /// </summary>
        public Nullable<decimal> LoanAdjustmentAmount { get; set; }
        public string Notes { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientMaintenance ClientMaintenance { get; set; }
      
    }
    
}
