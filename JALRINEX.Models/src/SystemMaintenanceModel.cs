/*
 * Holds the prime and libor rates for one month and year and checks them in two layers. Attributes
 * require each rate and keep it within 0 to 100. Validate then requires both periods to match the
 * current month and year and to match each other. The constructor seeds both periods with today's
 * month and year.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{    
    public class SystemMaintenanceModel: BaseModel, IValidatableObject
    {
        public SystemMaintenanceModel() : base()
        {
            // Chained assignment gives prime and libor the same current month and year, so a fresh
            // instance passes every check in Validate. One built on a month's last day and
            // validated after midnight fails both current-month checks.
            PrimeMonth =LiborMonth = DateTime.Now.Month;
            PrimeYear = LiborYear = DateTime.Now.Year;
        }
               
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Select Prime Month.")]
        [DisplayName("Month (MA-3)")]
        public int PrimeMonth { get; set; }
        
        [Required(ErrorMessage = "Please Select Prime Year.")]
        [DisplayName("Year (MA-5)")]
        public int PrimeYear { get; set; }

        [Required(ErrorMessage = "Please Enter Prime Rate.")]
        [Range(0, 100, ErrorMessage = "Please Enter Prime Rate (0 - 100 %).")]
        [DisplayName("Prime Rate (MA-1)")]
        public decimal? PrimeRate { get; set; }
        
        [Required(ErrorMessage = "Please Select Libor Month.")]
        [DisplayName("Month (MA-4)")]
        public int LiborMonth { get; set; }
        
        [Required(ErrorMessage = "Please Select Libor Year.")]
        [DisplayName("Year (MA-6)")]
        public int LiborYear { get; set; }

        [Required(ErrorMessage = "Please Enter Libor Rate.")]
        [Range(0, 100, ErrorMessage = "Please Enter Libor Rate (0 - 100 %).")]
        [DisplayName("Libor Rate (MA-2)")]
        public decimal? LiborRate { get; set; }

        /// <summary>
        /// Collects every broken rule instead of stopping at the first; an empty list means the
        /// periods pass. Example: with the current month 3, PrimeMonth 3, LiborMonth 2 and both
        /// years current, two results come back, one because the libor month is not current and one
        /// because the months differ.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Each ValidationResult is built from a message alone, with no member names, so the
            // errors belong to the object as a whole and not to any one field.
            List<ValidationResult> result = new List<ValidationResult>();

            if (PrimeYear != DateTimeOffset.Now.Year)
                result.Add(new ValidationResult("Please Enter Current Year For Prime Year"));

            if (LiborYear != DateTimeOffset.Now.Year)
                result.Add(new ValidationResult("Please Enter Current Year For Libor Year"));

            if(LiborYear != PrimeYear)
                result.Add(new ValidationResult("Please Enter Same Value For Libor Year And Prime Year"));

            if (PrimeMonth != DateTimeOffset.Now.Month)
                result.Add(new ValidationResult("Please Enter Current Month For Prime Month"));

            if (LiborMonth != DateTimeOffset.Now.Month)
                result.Add(new ValidationResult("Please Enter Current Month For Libor Month"));

            if (LiborMonth != PrimeMonth)
                result.Add(new ValidationResult("Please Enter Same Value For Libor Month And Prime Month"));

            return result;
        }
    }
}
