/*
 * Holds one maintenance type name, which Required rejects when it is null or empty.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientMaintenanceTypeModel : BaseModel
    {
        public int Id { get; set; }

        [Required(ErrorMessage = "Please Enter Maintenance Type."), DisplayName("Maintenance Type")]
        public string MaintenanceType { get; set; }
    }
}
