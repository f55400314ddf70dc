/*
 * Entity row storing a prime rate and a LIBOR rate, each tagged with its own month and year as
 * separate integers, plus creation, modification and active-flag audit fields.
 */
namespace JALRINEX.Models
{
    using System;
    
    public partial class SystemMaintenance : BaseEntity
    {
        public int Id { get; set; }
        public int PrimeMonth { get; set; }
        public int PrimeYear { get; set; }
        public decimal PrimeRate { get; set; }
        public int LiborMonth { get; set; }
        public int LiborYear { get; set; }
        public decimal LiborRate { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
    }
}
