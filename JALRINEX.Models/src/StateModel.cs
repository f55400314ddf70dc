/*
 * Holds one state record with an abbreviation, a name, a time zone and a fed code.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace JALRINEX.Models
{
    public class StateModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Enter State Abbreviation.")]
        [DisplayName("State Abbreviation")]
        public string Abbreviation { get; set; }

        [Required(ErrorMessage = "Please Enter State.")]
        [DisplayName("State")]
        public string State { get; set; }

        /// <summary>
        /// TimeZone and FedCode have no Required attribute, so they may be left empty, while
        /// Abbreviation and State must be supplied.
        /// </summary>
        [DisplayName("Time Zone")]
        public string TimeZone { get; set; }

        [DisplayName("Fed Code")]
        public string FedCode { get; set; }
    }
}
