/*
 * Holds one assignment with its client, number, date, notes, uploaded documents, six money totals
 * and its invoices. Data annotations drive the required-field and format messages. Each amount
 * setter rounds its value to two decimal places before storing it. The constructor creates an
 * empty Invoice for binding, while InvoiceList and AssignmentDocumentList start null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AssignmentModel
    {
        /// <summary>
        /// Backing fields for the six amount properties; only their setters write them in this
        /// class, so each holds at most two decimal places.
        /// </summary>
        private decimal _TotalAmount;
        private decimal _GrossTotal;
        private decimal _InvoiceSum;
        private decimal _EligibleSum;
        private decimal _InEligibleSum;
        private decimal _CreditMemoSum;

        /// <summary>
        /// Invoice starts as a new InvoiceModel, whose own constructor sets IsEligible to true, so
        /// a new assignment carries an eligible blank invoice.
        /// </summary>
        public AssignmentModel()
        {
            Invoice = new InvoiceModel();
        }
        public int SearchAssignmentId { get; set; }
        public string ScreenAccessbility { get; set; }
        public int Id { get; set; }
        public int? WorkflowRuleId { get; set; }

        [DisplayName("Client Name (N-1)")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Client Name (N-1)")]
        public int ClientId { get; set; }
        /// <summary>
        /// The pattern alone accepts an empty string; Required is what rejects a missing or empty
        /// number, while spaces or punctuation fail the pattern.
        /// </summary>
        [DisplayName("Assignment Number (N-2)")]
        [Required(ErrorMessage = "Please Enter Assignment Number")]
        [RegularExpression(@"^[a-zA-Z0-9]*$", ErrorMessage = "Please enter alpha numeric values for Assignment Number (N-2)")]
        public string AssignmentNumber { get; set; }
        /// <summary>
        /// Nullable so an unset date binds as null, which Required then reports with its message.
        /// </summary>
        [DisplayName("Assignment Date (N-3)")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        [Required(ErrorMessage = "Please Select Assignment Date (N-3)")]
        public DateTimeOffset? AssignmentDate { get; set; }
        [DisplayName("Notes (N-4)")]
        [DataType(DataType.MultilineText)]
        public string Notes { get; set; }
        [Required(ErrorMessage = "Please Upload Assignment Documents")]
        [DisplayName("Assignment Documents (N-5)")]
        public string AssignmentDocuments { get; set; }
        [DisplayName("Total Amount")]
        public decimal TotalAmount
        {
            get
            {
                return _TotalAmount;
            }
            set
            {
                // Math.Round with no mode uses banker's rounding (ToEven): 10.125 becomes 10.12
                // and 10.135 becomes 10.14. InvoiceModel.Validate instead uses AwayFromZero for
                // its discount check.
                _TotalAmount = Math.Round(value, 2);
            }
        }
        [DisplayName("Gross Total")]
        public decimal GrossTotal
        {
            get
            {
                return _GrossTotal;
            }
            set
            {
                // Same two-place ToEven rounding as TotalAmount; the other amount setters below do
                // the same.
                _GrossTotal = Math.Round(value, 2);
            }
        }
        [DisplayName("Invoice Sum")]
        public decimal InvoiceSum {
            get
            {
                return _InvoiceSum;
            }
            set
            {
                _InvoiceSum = Math.Round(value, 2);
            }
        }
        [DisplayName("Eligible Sum")]
        public decimal EligibleSum {
            get
            {
                return _EligibleSum;
            }
            set
            {
                _EligibleSum = Math.Round(value, 2);
            }
        }
        [DisplayName("InEligible Sum")]
        public decimal InEligibleSum {
            get
            {
                return _InEligibleSum;
            }
            set
            {
                _InEligibleSum = Math.Round(value, 2);
            }
        }
        [DisplayName("CreditMemo Sum")]
        public decimal CreditMemoSum
        {
            get
            {
                return _CreditMemoSum;
            }
            set
            {
                _CreditMemoSum = Math.Round(value, 2);
            }
        }
        public bool IsActive { get; set; }
        public bool IsArchive { get; set; }
        public int? CreatedBy { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }
        
        public InvoiceModel Invoice { get; set; }
        
        /// <summary>
        /// These lists stay null until assigned, so callers must check before enumerating them.
        /// </summary>
        public IEnumerable<InvoiceModel> InvoiceList { get; set; }
        public IEnumerable<DocumentGridModel> AssignmentDocumentList { get; set; }

    }
}
