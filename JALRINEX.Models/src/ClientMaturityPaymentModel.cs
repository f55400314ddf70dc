/*
 * Carries the form data for recording a client check against invoices and checks it in two layers.
 * Attributes on the properties reject an unselected customer or sender, a missing check number or
 * supporting document, and a check amount below 0.01. Validate then compares the check amount with
 * the two string totals, and AmountMatches does the parsing for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Globalization;

namespace JALRINEX.Models
{
    public class ClientMaturityPaymentModel : BaseModel, IValidatableObject
    {

        public int Id { get; set; }
        
        public int ClientId { get; set; }
        
        public int MaintenanceId { get; set; }

        public int CashId { get; set; }
        
        public int ParentId { get; set; }
        /// <summary>
        /// The range starts at 1, so the default value 0 counts as no customer chosen and fails
        /// with the given message; ReceivedFrom works the same way.
        /// </summary>
        [DisplayName("Customer Name(CM-10)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Customer")]
        public int CustomerId { get; set; }


        [DisplayName("Customer No(CM-11)")]
        public string CustomerNo { get; set; }

        
        [Required(ErrorMessage = "Please Enter Check No")]
        [DisplayName("Check No(CM-12)")]
        public string CheckNo { get; set; }

        [Required(ErrorMessage = "Please Enter Check Amount")]
        [Range(0.01, int.MaxValue, ErrorMessage = "Please Enter Valid Check Amount")]
        [DisplayName("Check Amount(CM-13)")]
        public decimal? CheckAmount { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Select Received From")]
        [DisplayName("Received From(CM-14)")]
        public int ReceivedFrom { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNoSearch { get; set; }
        public string InvoiceNo { get; set; }

        [DisplayName("Invoice No(CM-15)")]
        public string InvoiceId { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceSearch { get; set; }

        [Required(ErrorMessage = "Please Upload Supporting Documents")]
        [DisplayName("Supporting Documents")]
        public string SupportingDocuments { get; set; }


        /// <summary>
        /// The totals are strings, so Validate parses them before comparing with the check amount.
        /// </summary>
        [DisplayName("Total Invoice Amount")]
        public string TotalInvoiceAmount { get; set; }

        [DisplayName("Total Amount  Paid")]
        public string TotalAmountPaid { get; set; }

        [DisplayName("Unapplied Balance")]
        public string UnappliedBalance { get; set; }

        public IEnumerable<ClientCashInvoiceModel> InvoiceList { get; set; }
        public IEnumerable<DocumentGridModel> DocumentList { get; set; }

        /// <summary>
        /// Returns an empty list when the check amount equals either total. For a nullable decimal,
        /// null != 0 is true, so a missing check amount finds no match and produces the error.
        /// Example: CheckAmount 1500, TotalInvoiceAmount "1,500.00" and TotalAmountPaid "900" match
        /// on the first total, so no error is added.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errors = new List<ValidationResult>();

            // The totals are parsed and compared as numbers. A check amount of exactly 0 skips the check.
            if (!AmountMatches(CheckAmount, TotalInvoiceAmount) && !AmountMatches(CheckAmount, TotalAmountPaid) && CheckAmount != 0)
            {
                errors.Add(new ValidationResult("Check Amount should be equal to Invoice Amount"));
            }

            return errors;
        }

        /// <summary>
        /// Returns false at once for a null amount or a blank total, so an empty total never
        /// matches.
        /// </summary>
        private static bool AmountMatches(decimal? amount, string total)
        {
            decimal value;
            if (!amount.HasValue || string.IsNullOrWhiteSpace(total)) return false;
            // Parses with the current culture first and falls back to the invariant culture, so a
            // total written with a dot decimal point can still match when the current culture
            // formats numbers another way. Decimal equality ignores trailing zeros, so 1500 and
            // "1500.00" compare equal.
            return (decimal.TryParse(total, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value == amount.Value)
                || (decimal.TryParse(total, NumberStyles.Number, CultureInfo.InvariantCulture, out value) && value == amount.Value);
        }
    }
}
