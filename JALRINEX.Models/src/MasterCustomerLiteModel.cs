/*
 * A lightweight row for listing master customers: an id, a selection value and contact fields,
 * with no validation. ISselect is an int here, unlike the bool IsSelect on ClientOrderModel.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class MasterCustomerLiteModel
    {
        public int Id { get; set; }

        [DisplayName("Select")]
        public int ISselect { get; set; }

        [DisplayName("Master Customer Name(NCL-1)")]
        public string MasterCustomerName { get; set; }

        [DisplayName("Phone(NCL-11)")]
        public string Phone { get; set; }

        [DisplayName("City(NCL-12)")]
        public string City { get; set; }

        [DisplayName("State(NCL-13)")]
        public string State { get; set; }

        [DisplayName("Country(NCL-14)")]
        public string Country { get; set; }

        [DisplayName("Zip(NCL-15)")]
        public string Zip { get; set; }
    }
}
