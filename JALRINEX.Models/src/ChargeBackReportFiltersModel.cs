/*
 * Collects the filters for a charge-back report: client, customer, a from/to date range, a report
 * type and a list of selected invoices. The data annotation attributes on these properties check
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
   public class ChargeBackReportFiltersModel : IValidatableObject
    {
        public List<ClientEligibilityInvoiceModel> selectedinvoices { get; set; }

        /// <summary>
        /// A Range starting at 1 rejects 0, the int default, so an unselected client fails with
        /// this message.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Client")]
        [DisplayName("Client")]
        public int ClientId { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Customer")]
        [DisplayName("Customer")]
        public int CustomerId { get; set; }


        [Required(ErrorMessage = "Please Select Paid From Date")]
        [DisplayName("From Date")]
        public DateTimeOffset CB_FromDate { get; set; }

        [Required(ErrorMessage = "Please Select Paid To Date")]
        [DisplayName("To Date")]
        public DateTimeOffset CB_ToDate { get; set; }
        public string reportType { get; set; }

        /// <summary>
        /// Adds no results of its own, so validation of this model rests on the property
        /// attributes.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var errorlist = new List<ValidationResult>();
            var FromDt = CB_FromDate;
            var ToDt = CB_ToDate;
            return errorlist;
        }      
    }
}
