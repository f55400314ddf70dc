using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Non-factored reason code entry of the master setup screen.
    /// </summary>
    public class NonFactoredModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Reason Code Name")]
        public string ReasonCodeName { get; set; }
    }
}
