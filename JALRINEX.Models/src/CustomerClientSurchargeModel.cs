/*
 * Surcharge settings for a customer-client link, where Surcharge is a "Yes"/"No" string. Validate
 * is an iterator that yields one error when the answer is "Yes" and no positive fee was given.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models {
    public class CustomerClientSurchargeModel : BaseModel {
        [DisplayName("Surcharge(CR-23)")]
        public string Surcharge { get; set; }

        [DisplayName("Surcharge Agreement (CR-24)")]
        public bool SurchargeAgreement { get; set; }

        [DisplayName("Surcharge Fee (CR-25)")]
        public decimal? SurchargeFee { get; set; }
        
        #region Validation
        /// <summary>
        /// Evaluated lazily, only when enumerated. For example, Surcharge "Yes" with fee 0 or null
        /// yields the message; fee 2.5, or any answer other than exactly "Yes", yields nothing.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
            if (Surcharge == "Yes") {
                if (SurchargeFee == 0 || SurchargeFee == null) {
                    yield return new ValidationResult("Please Enter the Surcharge Fee");
                }
            }
        }

        #endregion
    }
}
