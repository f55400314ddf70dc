/*
 * Status lookup row with name and description, linked to many reason codes.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class OrderStatus : BaseEntity
    {
        public OrderStatus()
        {
            // Starts as an empty set so reason codes can be added without a null check.
            this.ReasonCodes = new HashSet<ReasonCodes>();
        }

        public int Id { get; set; }
        public string StatusName { get; set; }
        public string StatusDescription { get; set; }

        public virtual ICollection<ReasonCodes> ReasonCodes { get; set; }
    }
}
