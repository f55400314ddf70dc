/*
 * Groups the models used to change invoice due dates: invoice rows offered for a change, a request
 * that sets one new due date on the selected invoices, a batch of term-change records carrying
 * approval and active flags, and rows for approval and reporting grids. Two models have a Validate
 * method that reports an error when their selection list is null or empty. TermsChangeRecord adds
 * per-row checks through attributes. Terms is the entity holding a term's day count and discount
 * percent, linked to its orders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace JALRINEX.Models
{
    public partial class TermChangeApprovalListModel
    {
        /// <summary>
        /// The row key is 64-bit while InvoiceId is a plain int, and each row carries both.
        /// </summary>
        public Int64 Id { get; set; }
        public int InvoiceId { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }

        [DisplayName("Current Due Date")]
        public DateTimeOffset? DueDate { get; set; }
        [DisplayName("Revised Due Date")]
        public DateTimeOffset? RevisedDueDate { get; set; }

        [DisplayName("Date Requested")]
        public DateTimeOffset? DateRequested { get; set; }
        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }
        [DisplayName("Amount")]
        public decimal? InvoiceAmount { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }

        [DisplayName("Notes")]
        public string Notes { get; set; }
        /// <summary>
        /// Shares the Notes display label with the property above, so both show under the same
        /// header text.
        /// </summary>
        [DisplayName("Notes")]
        public string NoteString { get; set; }
        public int UserId { get; set; }



    }

    public partial class TermChangeReportListModel
    {
        [DisplayName("Term Change Date")]
        public DateTimeOffset? TermChangeDate { get; set; }

        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }

        [DisplayName("Invoice Number")]
        public string InvoiceNo { get; set; }
        [DisplayName("Original Due Date")]
        public DateTimeOffset? DueDate { get; set; }
        [DisplayName("Revised Due Date")]
        public DateTimeOffset? RevisedDueDate { get; set; }
        /// <summary>
        /// Unlike the approval row, the amount here is non-nullable, so a missing value binds as 0.
        /// </summary>
        [DisplayName("Invoice Amount")]
        public decimal InvoiceAmount { get; set; }
        [DisplayName("Notes")]
        public string Notes { get; set; }

        [DisplayName("View Notes")]
        public string NotesString { get; set; }
    }

    /// <summary>
    /// Invoice row offered for a term change. It keeps the original DueDate next to a nullable
    /// RevisedDueDate, and the bracketed codes in the labels appear on screen as written.
    /// </summary>
    public class TermChangeListModel
    {
        public Int64 Id { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }
        public int InvoiceId { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Customer Id")]
        public int CustomerId { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("PO No")]
        public string PONumber { get; set; }

        [DisplayName("Invoice Date (CM-16)")]
        public DateTimeOffset? InvoiceDate { get; set; }
        [DisplayName("Due Date")]
        public DateTimeOffset? DueDate { get; set; }
        [DisplayName("Revised Due Date")]
        public DateTimeOffset? RevisedDueDate { get; set; }
        [DisplayName("Gross Invoice Amount (CM-17)")]
        public decimal GrossAmount { get; set; }


        [DisplayName("Status (CM-19)")]
        public string Status { get; set; }

        [DisplayName("Notes")]
        public string Notes { get; set; }

    }
    
    /// <summary>
    /// Request to move every selected invoice to the one DueDate given, with the acting user in
    /// CreatedBy.
    /// </summary>
    public class TermChangeModel
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MaintenanceId { get; set; }
        [DisplayName("Customer Name(CM-10)")]
        public int CustomerId { get; set; }
        [DisplayName("Customer No(CM-11)")]
        public string CustomerNo { get; set; }
        [DisplayName("Invoice No (CM-15)")]
        public string InvoiceNo { get; set; }
        [DisplayName("Notes(CM-22)")]
        public string Notes { get; set; }
        /// <summary>
        /// Required rejects a null date. ApplyFormatInEditMode makes edit fields show
        /// month/day/year as well, not only display views.
        /// </summary>
        [DisplayName("New Due Date")]
        [Required(ErrorMessage = "Please Enter DueDate")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? DueDate { get; set; }
        [DisplayName("User")]
        public int CreatedBy { get; set; }

        public List<ClientTermChangeInvoiceModel> selectedinvoices { get; set; }

        /// <summary>
        /// Builds a list that holds at most one error and returns it empty when at least one
        /// invoice is selected.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            // A null list and an empty list are treated alike. The error carries no member name,
            // so it attaches to the model rather than to a field.
            if (selectedinvoices == null || selectedinvoices.Count() == 0)
            {
                results.Add(new ValidationResult("Select Invoice(s)"));
            }

            return results;

        }

    }

    public partial class Terms : BaseEntity
    {
        /// <summary>
        /// Orders starts as an empty set, so a new term has a non-null collection to add to.
        /// </summary>
        public Terms()
        {
            this.Orders = new HashSet<Order>();
        }

        public int Id { get; set; }
        public string TermsName { get; set; }
        public int Days { get; set; }
        public decimal DiscountPercent { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }

        public virtual ICollection<Order> Orders { get; set; }
    }

    public partial class TermsChangeUpdateModel:IValidatableObject {
        /// <summary>
        /// Each record names one term change and its revised date. UserId, IsActive and IsApproved
        /// apply to the whole batch.
        /// </summary>
        public List<TermsChangeRecord> selctedTermChanges{get;set;}
        public int UserId { get; set; }
        public bool IsActive { get; set; }
        public bool IsApproved { get; set; }
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
            List<ValidationResult> results=new List<ValidationResult>();

            // As with the single-request model, null and empty both produce the one model-level
            // error.
            if (selctedTermChanges == null || selctedTermChanges.Count() == 0) {
                results.Add(new ValidationResult("Please Select atleast One record"));
            }
            return results;
        }
    }

    public partial class TermsChangeRecord {
        /// <summary>
        /// Range skips null values, so a missing Id passes this check, while a present Id of 0 or
        /// below fails.
        /// </summary>
        [Range(1,Int32.MaxValue,ErrorMessage="Please Provide TermsChange Id")]
        public Int32? Id { get; set; }
        /// <summary>
        /// InvoiceId is non-nullable, so an unbound value stays 0 and fails the lower bound of 1.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Provide InvoiceId")]
        public int InvoiceId { get; set; }
        /// <summary>
        /// The property is nullable so that a missing date stays null and Required can report it,
        /// instead of silently defaulting.
        /// </summary>
        [Required(ErrorMessage="Please provide  Revised Due Date")]
        public DateTimeOffset? RevisedDueDate { get; set; }
    }
}
