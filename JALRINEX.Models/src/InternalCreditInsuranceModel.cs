/*
 * Holds a customer client's credit insurance settings on top of BaseModel: insurance status,
 * limits, expiration, rating and notes.
 */
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class InternalCreditInsuranceModel : BaseModel
    {
        public int CustomerClientId { get; set; }
        /// <summary>
        /// CreditInsured is a string, not a bool, so any text it holds passes through unchanged.
        /// </summary>
        [DisplayName("Credit Insured(CR-20)")]
        public string CreditInsured { get; set; }
        /// <summary>
        /// The three limits are nullable, so an unset limit stays null rather than reading as 0.
        /// </summary>
        [DisplayName("Credit Insurance Limit(CR-21)")]
        public decimal? CreditInsuranceLimit { get; set; }
        /// <summary>
        /// ExpirationDate is a string, so no date parsing or range check happens at this level.
        /// </summary>
        [DisplayName("Expiration Date (ECI-5)")]
        public string ExpirationDate { get; set; }
        [DisplayName("Credit Insurance Client Limit(NC-22)")]
        public decimal? CreditInsuranceClientLimit { get; set; }
        [DisplayName("Internal Credit Limit(CR-42)")]
        public decimal? InternalCreditLimit { get; set; }
        [DisplayName("Credit Rating (NC-23)")]
        public string CreditRating { get; set; }
        [DisplayName("Credit Notes (NC-24)")]
        public string Notes { get; set; }
    }

}
