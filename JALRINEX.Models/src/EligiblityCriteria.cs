/*
 * One set of eligibility limits and flags, addressed by the EligiblityFor and EligiblityForId
 * pair, with audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class EligiblityCriteria:BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// Both ints default to 0, and no navigation is declared for either of them.
        /// </summary>
        public int EligiblityFor { get; set; }
        public int EligiblityForId { get; set; }
        /// <summary>
        /// These limits are whole numbers and nullable, so an unset limit is null rather than zero.
        /// </summary>
        public Nullable<int> ConcentrationLimit { get; set; }
        public Nullable<int> DaysInEligible { get; set; }
        public string DaysInEligibleType { get; set; }
        public Nullable<int> CrossAge { get; set; }
        public Nullable<int> Dilution { get; set; }
        public bool RawMaterials { get; set; }
        public bool WorkinProgress { get; set; }
        public Nullable<int> DaysOldObsolete { get; set; }
        public bool InTransit { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
    }
    
}
