/*
 * Holds a customer's billing details: a DBA name, a flag saying whether billing uses the master
 * customer address, and the address fields themselves. No field carries a validation attribute, so
 * every address part is optional here whatever the flag says. The labels show US-style fields
 * (State, Zip) next to international ones (Province, PostalCode).
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerBillingInfoModel : BaseModel
    {
        public int Id { get; set; }

        public int CustomerClientId { get; set; }

        [DisplayName("Customer DBA(CR-6)")]
        public string CustomerDBA { get; set; }

        /// <summary>
        /// A bool answering the yes-or-no question in its label, even though the property is named
        /// AddressType.
        /// </summary>
        [DisplayName("Billing Address the same as the Master Customer Address?")]
        public bool AddressType { get; set; }

        [DisplayName("Address1(CR-7)")]
        public string Address1 { get; set; }

        [DisplayName("Address2(CR-8)")]
        public string Address2 { get; set; }

        [DisplayName("SuiteNo (CR-9)")]
        public string SuiteNo { get; set; }

        [DisplayName("Country (CR-10)")]
        public string Country { get; set; }

        [DisplayName("City (CR-11)")]
        public string City { get; set; }

        [DisplayName("State (CR-12)")]
        public string State { get; set; }

        [DisplayName("Province (CR-13)")]
        public string Province { get; set; }

        [DisplayName("Zip (CR-14)")]
        public string Zip { get; set; }

        [DisplayName("Country Postal Code (CR-15)")]
        public string PostalCode { get; set; }
    }
}
