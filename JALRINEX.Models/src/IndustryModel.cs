/*
 * An industry lookup entry whose Name must be non-blank, since Required rejects null, empty and
 * whitespace-only text.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class IndustryModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Industry Name")]
        [Required(ErrorMessage = "Please Enter Industry Name")]
        public string Name { get; set; }
    }
}
