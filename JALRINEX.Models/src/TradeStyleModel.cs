/*
 * Form model for one tradestyle record, whose Name validation requires.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class TradeStyleModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Enter Tradestyle Name.")]
        [DisplayName("Tradestyle Name")]
        public string Name { get; set; }
    }
}
