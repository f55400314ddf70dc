/*
 * Breaks a client's ineligible amount into six labelled categories, along with a client name, loan
 * type and overall total.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class DetailIneligibleModel
    {
        public int Id { get; set; }

        /// <summary>
        /// All the amounts are non-nullable decimals, so a missing value shows as 0.
        /// </summary>
        [DisplayName("Cross Age (CSA-3a)")]
        public decimal CrossAgeCSA_3a { get; set; }

        [DisplayName("Days Ineligible (CSA-3b)")]
        public decimal DaysIneligibleCSA_3b { get; set; }

        [DisplayName("Customer Concentration %(CSA-3c)")]
        public decimal CustomerConcentrationCSA_3c { get; set; }

        [DisplayName("Concentration Limit (CSA-3d)")]
        public decimal ConcentrationLimitCSA_3d { get; set; }

        [DisplayName("Customer Credit Limit (CSA-3e)")]
        public decimal CustomerCreditLimitCSA_3e { get; set; }

        [DisplayName("Others (CSA-3f)")]
        public decimal OthersCSA_3f { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        public string LoanType { get; set; }
        /// <summary>
        /// OverallIneligibleTotal is stored as given; this class does not add up the six
        /// categories.
        /// </summary>
        public decimal OverallIneligibleTotal { get; set; }
        public int ClientId { get; set; }
        public int CustomerId { get; set; }
    }
}
