/*
 * Carries a bulk eligibility change for selected invoices. Validate returns every failing rule
 * together: no invoices selected, ineligible without a reason code, or eligible with a reason code
 * still set. The eligibility flag and reason code must therefore agree. Eligible requires an id of
 * 0, and ineligible requires a non-zero id.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace JALRINEX.Models
{
    public class InvoiceBulkUpdateEligibilityModel : IValidatableObject
    {
        public List<ClientEligibilityInvoiceModel> selectedinvoices { get; set; }

        [DisplayName("Eligibility")]
        public bool IsEligible { get; set; }

        [DisplayName("InEligible Reason Code (CM-37)")]
        public int InEligibleId { get; set; }

        public int OldInEligibleId { get; set; }
        [Required(ErrorMessage = "Please send userId")]
        [DisplayName("User")]
        public int CreatedBy { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();
            // The null test comes first, so Count() never runs on a null list.
            if (selectedinvoices == null || selectedinvoices.Count() == 0)
            {
                results.Add(new ValidationResult("Select Invoice(s)"));
            }

            // For example, IsEligible false with InEligibleId 0 adds an error, while false with id
            // 3 passes.
            if (IsEligible == false && InEligibleId == 0)
            {
                results.Add(new ValidationResult("Please Select InEligible Reason Code (CM-37)"));
            }
            // For example, IsEligible true with InEligibleId 3 adds an error, while true with id 0
            // passes.
            if (IsEligible == true && InEligibleId != 0)
            {
                results.Add(new ValidationResult("Please Select Eligibility as No or select Ineligible Reason Code to default"));
            }
            return results;
        }
    }
}
