/*
 * Holds a country's id, abbreviation and name for entry forms.
 */
namespace JALRINEX.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    public class CountryModel : BaseModel
    {
        public int Id { get; set; }
        
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings for both fields.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Country Abbreviation.")]
        [DisplayName("Country Abbreviation")]
        public string Abbreviation { get; set; }
        
        [Required(ErrorMessage = "Please Enter Country.")]
        [DisplayName("Country")]
        public string Country { get; set; }
    }
}
