/*
 * Entity for a state with its abbreviation, its name, time zone text and a FedCode string, plus
 * optional audit fields.
 */
using System;
namespace JALRINEX.Models
{ 
    public class States:BaseEntity
    {
        public int Id { get; set; }
        public string StateAbbreviation { get; set; }
        public string State { get; set; }
        public string TimeZone { get; set; }
        public string FedCode { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// A nullable int, not a bool, so an active check compares it with a number and must handle
        /// null.
        /// </summary>
        public Nullable<int> IsActive { get; set; }
    }
}
