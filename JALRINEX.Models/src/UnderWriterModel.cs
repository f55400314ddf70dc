/*
 * Form model pairing a record Id with a user id and a name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class UnderWriterModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Select a User")]
        [DisplayName("User")]
        public int UserId { get; set; }

        public string Name { get; set; }
    }
}
