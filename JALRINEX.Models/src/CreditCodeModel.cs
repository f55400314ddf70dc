using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Credit code entry of the master setup screen: the code's name and the line amount it
    /// grants.
    /// </summary>
    public class CreditCodeModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Credit Code Name")]
        public string Name { get; set; }

        [DisplayName("Line Amount")]
        public decimal? LineAmount { get; set; }
    }
}
