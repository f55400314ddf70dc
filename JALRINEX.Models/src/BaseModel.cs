/*
 * Shared base for editable view models: creator id, an active flag the constructor sets to true,
 * its display text, and a view state value.
 */
using System.ComponentModel;
using System.Web;

namespace JALRINEX.Models
{
    public class BaseModel
    {
        public BaseModel()
        {
            IsActive = true;
        }
        public int CreatedBy { get; set; }
        [DisplayName("Active")]
        public bool IsActive { get; set; }
        [DisplayName("Active")]
        public string ActiveText { get; set; }

        public GlobalEnums.ViewModelState ModelState { get; set; }
     
    }
}
