using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// Shipping carrier entry of the master setup screen.
    /// </summary>
    public class ShippingCarrierModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Carrier Name")]
        public string Name { get; set; }
    }
}
