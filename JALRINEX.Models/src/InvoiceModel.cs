/*
 * Holds one invoice within an assignment and checks it in two layers. Attributes cover required
 * fields, formats and ranges. Validate covers rules between fields, linking DiscountPercent,
 * DiscountAmount, GrossAmount and InvoiceAmount (the net amount) and pairing IsEligible with
 * InEligiblityId. Each amount setter keeps null as null and rounds any other value to two places.
 * New instances start eligible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace JALRINEX.Models
{
    public class InvoiceModel : IValidatableObject
    {
        /// <summary>
        /// Backing fields for the four nullable amounts; only their rounding setters write them in
        /// this class.
        /// </summary>
        private decimal? _DiscountPercent;
        private decimal? _DiscountAmount;
        private decimal? _GrossAmount;
        private decimal? _InvoiceAmount;

        public InvoiceModel()
        {
            // With IsEligible true and InEligiblityId 0, a new invoice passes both eligibility
            // rules in Validate.
            IsEligible = true;
        }
        public int Id { get; set; }
        public int ClientId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Provide Assignment Id")]
        public int AssignmentId { get; set; }

        [DisplayName("Customer Name")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Customer Name.")]
        public int CustomerId { get; set; }


        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Type")]
        public int? DocumentType { get; set; }

        [DisplayName("Type")]
        public string DocumentTypeName { get; set; }

        /// <summary>
        /// The pattern accepts an empty string, so Required is what rejects a missing number.
        /// </summary>
        [DisplayName("Inv No")]
        [Required(ErrorMessage = "Please Enter Invoice No.")]
        [RegularExpression(@"^[a-zA-Z0-9]*$", ErrorMessage = "Please Enter Alpha Numeric values for Inv No")]
        public string InvoiceNo { get; set; }

        [DisplayName("Inv Date")]
        [Required(ErrorMessage = "Please Select Invoice Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? InvoiceDate { get; set; }

        [DisplayName("Due Date")]
        [Required(ErrorMessage = "Please Select Due Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? DueDate { get; set; }

        [DisplayName("PO No")]
        [Required(ErrorMessage = "Please Select PO Number")]
        public string PONumber { get; set; }

        /// <summary>
        /// Optional: RegularExpression treats null or empty as valid, and any other value must be
        /// one or more letters, digits or spaces.
        /// </summary>
        [DisplayName("PO No Custom")]
        [RegularExpression(@"^[A-Za-z0-9 ]+$", ErrorMessage = "Please Enter Alpha Numeric values for PO No Custom")]
        public string PONumberCustom { get; set; }
        [DisplayName("PO No")]
        public string PONumberDisplay { get; set; }

        /// <summary>
        /// Range starts at 1, so the unselected value 0 fails with "Please Select Terms."
        /// </summary>
        [DisplayName("Terms")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Terms.")]
        public int TermId { get; set; }
        [DisplayName("Terms")]
        public string TermName { get; set; }

        [DisplayName("E/I")]
        public bool IsEligible { get; set; }
        [DisplayName("E/I")]
        public string IsEligibleInput { get; set; }

        [DisplayName("E/I")]
        public string IsEligibleName { get; set; }

        [DisplayName("I Code")]
        public int InEligiblityId { get; set; }
        [DisplayName("I Code")]
        public string InEligiblityName { get; set; }

        [DisplayName("Discount")]
        public decimal? DiscountPercent
        {
            get
            {
                return _DiscountPercent;
            }
            set
            {
                // Uses ToEven rounding: 2.505 becomes 2.50 and 2.515 becomes 2.52.
                _DiscountPercent = value == null ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2);
            }
        }

        /// <summary>
        /// Range compares the value as a double; negatives fail, while zero and null pass.
        /// </summary>
        [DisplayName("Discount")]
        [Range(0, Double.MaxValue, ErrorMessage = "Discount  must be a positive decimal number")]
        public decimal? DiscountAmount
        {
            get
            {
                return _DiscountAmount;
            }
            set
            {
                _DiscountAmount = value == null ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2);
            }
        }

        /// <summary>
        /// Required rejects null, Range rejects negatives, and zero is accepted.
        /// </summary>
        [DisplayName("Gross Amount")]
        [Required(ErrorMessage = "Please Enter Gross Amount")]
        [Range(0, Double.MaxValue, ErrorMessage = "Gross Amount must be a positive decimal number")]
        public decimal? GrossAmount
        {
            get
            {
                return _GrossAmount;
            }
            set
            {
                _GrossAmount = value == null ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2);
            }
        }

        [DisplayName("Net Amount")]
        [Required(ErrorMessage = "Please Enter Net Amount")]
        [Range(0, Double.MaxValue, ErrorMessage = "Net Amount must be a positive decimal number")]
        public decimal? InvoiceAmount
        {
            get
            {
                return _InvoiceAmount;
            }
            set
            {
                _InvoiceAmount = value == null ? null : (decimal?)Math.Round(value.GetValueOrDefault(), 2);
            }
        }

        public bool IsActive { get; set; }
        public bool IsArchive { get; set; }
        public int CreatedBy { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }

        /// <summary>
        /// Returns every failing rule together. The lifted comparisons on nullable amounts yield
        /// false when an operand is null, so each amount rule only applies when its values are
        /// present.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Divisor that turns DiscountPercent into a fraction of GrossAmount.
            int GrossAmountInPercent = 100;
            List<ValidationResult> results = new List<ValidationResult>();

            // Requires InvoiceDate to be set, since .Value throws InvalidOperationException on
            // null. Only the date parts are compared against today's local date, so today is
            // allowed.
            if ((InvoiceDate.Value.Date) > DateTime.Now.Date)
            {
                results.Add(new ValidationResult("Invoice Date must not be future dates"));
            }
            // A zero percent with any positive discount amount is rejected; zero percent with zero
            // discount passes.
            if (DiscountPercent == 0 && DiscountAmount > (decimal)0 && (DiscountPercent != null && DiscountAmount != null))
            {
                results.Add(new ValidationResult("Discount Amount must be zero when no Discount % is Present"));
            }

            // Expected discount is gross times percent over 100, rounded AwayFromZero. Example:
            // gross 1000.00 at 2.5% expects 25.00; gross 10.50 at 5% gives 0.525, which rounds to
            // 0.53.
            if (DiscountPercent > 0 && GrossAmount > 0 && DiscountAmount != Decimal.Round(((GrossAmount * DiscountPercent) / GrossAmountInPercent).GetValueOrDefault(), 2, MidpointRounding.AwayFromZero) && (DiscountPercent != null && DiscountAmount != null && GrossAmount != null))
            {
                results.Add(new ValidationResult(("Discount Amount must be equal to " + Decimal.Round(((GrossAmount * DiscountPercent) / GrossAmountInPercent).GetValueOrDefault(), 2, MidpointRounding.AwayFromZero) + " which is " + DiscountPercent + "% of Gross Amount")));
            }
            // Flags a net amount above gross, or one that differs from gross minus discount. The
            // message shows gross minus discount, empty when DiscountAmount is null.
            if (DiscountPercent > 0 && (InvoiceAmount > GrossAmount || (DiscountAmount != null && InvoiceAmount != GrossAmount - DiscountAmount)) && (DiscountPercent != null && InvoiceAmount != null && GrossAmount != null))
            {
                // Example: gross 1000.00 with discount 25.00 and net 980.00 fails, and the message
                // shows 975.00; net 975.00 passes.
                results.Add(new ValidationResult(("Net Amount be equal to " + (GrossAmount - DiscountAmount) + " when Discount % is " + DiscountPercent)));

            }

            // With no discount and a positive gross, net must equal gross exactly; a gross of zero
            // skips this rule.
            if (DiscountPercent == 0 && GrossAmount > 0 && InvoiceAmount != GrossAmount && (DiscountPercent != null && InvoiceAmount != null && GrossAmount != null))
            {
                results.Add(new ValidationResult("Net Amount must be equal to Gross Amount when no Discount % is Present"));
            }

            if (!IsEligible && InEligiblityId == 0)
            {

                results.Add(new ValidationResult("Please Select I Code."));
            }
            if (IsEligible && InEligiblityId != 0)
            {

                results.Add(new ValidationResult("Please Select E/I as 'I' or select I Code to default."));
            }
            return results;
        }
    }
}
