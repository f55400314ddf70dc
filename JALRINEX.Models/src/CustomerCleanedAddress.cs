/*
 * An address record for a customer, tied to a CustomerDetail, with name, street, region, postal
 * and phone fields.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerCleanedAddress:BaseEntity
    {
        /// <summary>
        /// Unlike most entities here, this one carries no active flag or audit fields, and its
        /// CustomerId is nullable.
        /// </summary>
        public int Id { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string SuiteNo { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Province { get; set; }
        public string Zip { get; set; }
        public string PostalCode { get; set; }
        public string Phone { get; set; }
        public Nullable<int> CountryCode { get; set; }
    
        public virtual CustomerDetail CustomerDetail { get; set; }
    }
}
