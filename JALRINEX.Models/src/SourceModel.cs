/*
 * Holds one source record; its Required attribute makes model validation reject a missing Name
 * with the shown message.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class SourceModel:BaseModel
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Please Enter Source Name.")]
        [DisplayName("Source Name")]
        public string Name { get; set; }
    }
}
