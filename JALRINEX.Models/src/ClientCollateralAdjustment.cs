/*
 * Entity row for a collateral adjustment under one client maintenance record, holding the
 * beginning amount, plus and minus adjustments, ending amount, ineligible amount and net amount.
 * All amounts are nullable and stored as given; no property works out the ending or net figure
 * from the others.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientCollateralAdjustment : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> MaintenanceId { get; set; }
        public Nullable<decimal> BiginningCollateralAmt { get; set; }
        public Nullable<decimal> AdjustmentPlusAmt { get; set; }
        public Nullable<decimal> AdjustmentMinusAmt { get; set; }
        public Nullable<decimal> EndingCollateralAmt { get; set; }
        public Nullable<decimal> InEligibleAmt { get; set; }
        public Nullable<decimal> NetCollateralAmt { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientMaintenance ClientMaintenance { get; set; }
    }
}
