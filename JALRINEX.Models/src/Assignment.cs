/*
 * Entity for a client's assignment. It holds the assignment number, dates, notes, active and
 * archive flags, audit stamps and several amount totals, and links to an optional transaction and
 * to its invoices.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;

namespace JALRINEX.Models
{
    public class Assignment : BaseEntity
    {
        public Assignment()
        {
            // Invoices starts as an empty set, so a new assignment can take invoices without a
            // null check.
            this.Invoices = new HashSet<Invoice>();
        }
        public int Id { get; set; }
        public int ClientId { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public Nullable<int> TransactionId { get; set; }
        public string AssignmentNumber { get; set; }
        public Nullable<DateTimeOffset> AssignmentDate { get; set; }
        public Nullable<DateTimeOffset> ApprovedDate { get; set; }
        public string Notes { get; set; }
        public bool IsActive { get; set; }
        public bool IsArchive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// TotalAmount is non-nullable and defaults to 0. The sums below it are nullable, so a
        /// missing value there stays null rather than becoming zero.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public Nullable<decimal> GrossTotal { get; set; }
        public Nullable<decimal> InvoiceSum { get; set; }
        public Nullable<decimal> CreditMemoSum { get; set; }
        public Nullable<decimal> EligibleSum { get; set; }
        public Nullable<decimal> InEligibleSum { get; set; }

        public virtual Transaction Transaction { get; set; }
        public virtual ICollection<Invoice> Invoices { get; set; }
    }
}
