using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Ineligible code entry of the master setup screen.
    /// </summary>
    public class IneligibleCodeModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Ineligible Code Name")]
        public string IneligibleCodeName { get; set; }
    }
}
