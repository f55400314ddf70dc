/*
 * Carries a customer's summary figures as nullable values: credit line, open A/R, outstanding
 * orders, the surcharge flags and SOA. An absent figure therefore stays null rather than becoming
 * zero.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class CustomerInfoModel
    {
        /// <summary>
        /// Placeholder text fills the name and number until real customer data is assigned, so a
        /// new instance shows these labels instead of null.
        /// </summary>
        public CustomerInfoModel()
        {
            this.CustomerName = "Customer Name";
            this.CustomerNo = "Customer Number";
        }

        public int CustomerId { get; set; }

        public string ClientNo { get; set; }

        public bool IsRelationship { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Customer Number")]
        public string CustomerNo { get; set; }

        [DisplayName("Customer No")]
        public string RefactorCustomerNo { get; set; }

        [DisplayName("Client Credit Line")]
        public decimal? RefactorClientLimit { get; set; }

        [DisplayName("Total Open A/R")]
        public decimal? TotalOpenAR { get; set; }

        [DisplayName("Total Outstanding Orders")]
        public int? TotalOutstandingOrders { get; set; }

        [DisplayName("Surcharge Amount")]
        public bool IsSurcharge { get; set; }

        [DisplayName("Surcharge Agreement")]
        public bool IsSurchargeAgreement { get; set; }

        [DisplayName("Billing Address")]
        public string Address { get; set; }

        [DisplayName("SOA")]
        public decimal? SOA { get; set; }
    }
}
