/*
 * A text note on a customer, with the acting user and the date.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerNote:BaseEntity
    {
        /// <summary>
        /// A long key, unlike the int keys used elsewhere.
        /// </summary>
        public long Id { get; set; }
        public int CustomerId { get; set; }
        public string Notes { get; set; }
        public Nullable<int> ActionBy { get; set; }
        public Nullable<System.DateTimeOffset> ActionDate { get; set; }
    
        public virtual CustomerDetail CustomerDetail { get; set; }
        public virtual User User { get; set; }
    }
}
