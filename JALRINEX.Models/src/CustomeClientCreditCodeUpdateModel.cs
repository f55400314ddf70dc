/*
 * Carries one credit line and line type update for a customer-client credit insurance link, with
 * range checks that reject unset ids.
 */
namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    public class CustomeClientCreditCodeUpdateModel
    {
        /// <summary>
        /// Non-nullable int ids default to 0, which fails Range(1, ...), so each id must be
        /// supplied.
        /// </summary>
        [DisplayName("CustomerClientCreditInsuranceId")]
        [Range(1, Int32.MaxValue, ErrorMessage = "required CustomerClientCreditInsuranceId")]
        public int CustomerClientCreditInsuranceId { get; set; }

        [DisplayName("CustomerClientId")]
        [Range(1, Int32.MaxValue, ErrorMessage = "required CustomerClientId")]
        public int CustomerClientId { get; set; }

        /// <summary>
        /// Range passes a null value, so a null LineTypeId is accepted while 0 is rejected.
        /// </summary>
        [DisplayName("Line Type (EB-11)")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Line Type ")]
        public int? LineTypeId { get; set; }

        /// <summary>
        /// The lower bound is 0, so a credit line of 0 passes and -1 fails.
        /// </summary>
        [DisplayName("Credit Line (EB-10)")]
        [Range(0, Double.MaxValue, ErrorMessage = "Please Enter Credit Line ")]
        public decimal CreditLine { get; set; }

        [DisplayName("Modified By")]
        [Range(1, Int32.MaxValue, ErrorMessage = "required Modified By ")]
        public int ModifiedBy { get; set; }
        /// <summary>
        /// These two ids have no validation attributes, so 0 is accepted.
        /// </summary>
        public int CustomerId { get; set; }
        public int ClientId { get; set; }

    }
}
