/*
 * Holds a client cash entry: the check, the customer, unapplied and non-factored cash, and
 * supporting documents. It adds cross-field checks to the attribute rules. Validate requires notes
 * when on-account cash is positive. It requires a reason code when non-factored cash is non-zero,
 * and an invoice number only for positive non-factored cash with reason code 2. Errors go back as
 * a list tied to property names, so each one can show beside its own field.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientCashModel : BaseModel, IValidatableObject
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MaintenanceId { get; set; }
        public int CashId { get; set; }
        public int ParentId { get; set; }

        /// <summary>
        /// Range starting at 1 rejects the default 0 that an unselected dropdown posts.
        /// </summary>
        [DisplayName("Customer Name(CM-10)"), Range(1, int.MaxValue, ErrorMessage = "Please Select Customer")]
        public int CustomerId { get; set; }
        [DisplayName("Customer No(CM-11)")]
        public string CustomerNo { get; set; }

        [Required(ErrorMessage = "Please Enter Check No"), DisplayName("Check No(CM-12)")]
        public string CheckNo { get; set; }

        /// <summary>
        /// A null CheckAmount passes Range, because RangeAttribute treats null as valid. Only a
        /// supplied value below 0.01 fails.
        /// </summary>
        [DisplayName("Check Amount(CM-13)"), Range(0.01, 2147483647, ErrorMessage = "Please Enter Check Amount")]
        public decimal? CheckAmount { get; set; }

        [DisplayName("Received From(CM-14)"), Range(1, int.MaxValue, ErrorMessage = "Please Select Received From")]
        public int ReceivedFrom { get; set; }

        [DisplayName("ABL Cash Application")]
        public decimal? ABLCash { get; set; }

        [DisplayName("On Account Cash(CM-21)")]
        public decimal? UnAppliedCash { get; set; }

        [DisplayName("Notes(CM-22)")]
        public string Notes { get; set; }

        [DisplayName("Non-Factored Cash/(Discount)(CM-23)")]
        public decimal? NonFactoredCash { get; set; }

        [DisplayName("Reason Code(CM-24)")]
        public int ReasonCodeId { get; set; }

        [DisplayName("Invoice No(CM-25)")]
        public string InvoiceNo { get; set; }

        [DisplayName("Invoice No(CM-15)")]
        public string InvoiceId { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceNoSearch { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceSearch { get; set; }
        [Required(ErrorMessage = "Please Upload Supporting Documents")]
        [DisplayName("Supporting Documents")]
        public string SupportingDocuments { get; set; }
        /// <summary>
        /// These totals are strings rather than decimals, so they hold text as set by the caller.
        /// Nothing here computes them.
        /// </summary>
        [DisplayName("Total Invoice Amount")]
        public string TotalInvoiceAmount { get; set; }
        [DisplayName("Total Amount  Paid")]
        public string TotalAmountPaid { get; set; }
        [DisplayName("Unapplied Balance")]
        public string UnappliedBalance { get; set; }

        public IEnumerable<ClientCashInvoiceModel> InvoiceList { get; set; }
        public IEnumerable<DocumentGridModel> DocumentList { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();
            // Lifted comparison: a null UnAppliedCash compares as false, so no notes are needed
            // when it is null, zero or negative.
            if (UnAppliedCash > 0)
            {
                var NotesName = new[] { "Notes" };
                if (String.IsNullOrWhiteSpace(Notes))
                {
                    results.Add(new ValidationResult("Please Enter Notes", NotesName));
                }
            }
            // A negative value also enters this branch. For example, NonFactoredCash = -25 with
            // ReasonCodeId 0 gives the reason-code error.
            if (NonFactoredCash != 0 && NonFactoredCash != null)
            {
                var ReasonCodeName = new[] { "ReasonCodeId" };
                if (ReasonCodeId == 0)
                {
                    results.Add(new ValidationResult("Please Select Reason Code", ReasonCodeName));
                }
                var InvoiceNoName = new[] { "InvoiceNo" };
                // Only positive amounts need an invoice number. For example, 40 with reason code 2
                // and a blank InvoiceNo adds an error, but -40 with the same inputs does not.
                if (String.IsNullOrWhiteSpace(InvoiceNo) && NonFactoredCash > 0 && ReasonCodeId == 2)
                {
                    results.Add(new ValidationResult("Please Enter Invoice No", InvoiceNoName));
                }
            }
            return results;
        }
    }
}
