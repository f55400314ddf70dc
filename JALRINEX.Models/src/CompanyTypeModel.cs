/*
 * Holds one company type record; its Required attribute makes model validation reject a missing
 * Name with the shown message.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace JALRINEX.Models
{
    public class CompanyTypeModel:BaseModel
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "Please Enter Company Type.")]
        [DisplayName("Company Type")]        
        public string Name { get; set; }
    }
}
