/*
 * Form model holding one charge back code name, which validation requires, alongside its integer
 * Id.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class ChargeBackCodeModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Enter Charge Back Code Name.")]
        [DisplayName("Charge Back Code Name")]
        public string ChargeBackCode { get; set; }
    }
}
