/*
 * Holds one set-aside record for a client: an optional amount and description, the audit fields
 * for who created and last changed it and when, and an active flag.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class InEligibleSetAside : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public bool IsActive { get; set; }
    }
}
