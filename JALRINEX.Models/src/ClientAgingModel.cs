/*
 * Holds the filters and results of a client aging report: client, customer, invoice and assignment
 * filters, an as-of date, the result rows, and nested document and unapplied cash models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientAgingModel : BaseModel
    {
        public ClientAgingModel()
        {
            AssignmentDocument = new DocumentModel();
            UnappliedCashReport = new UnappliedCashReportModel();
            // AsOfDate is non-nullable and starts at the local time of construction, so a new
            // model defaults to now rather than a zero date; bound form values can replace it.
            AsOfDate = DateTimeOffset.Now;
        }

        public int ClientId { get; set; }
        public string ClientName { get; set; }
        
        [DisplayName("Customer Name")]
        public int CustomerId { get; set; }

        [DisplayName("Invoice No")]
        public string InvoiceNo { get; set; }

        [DisplayName("Assignment No")]
        public string AssignmentNo { get; set; }

        [DisplayName("Due Date")]
        public DateTimeOffset? DueDate { get; set; }

        [DisplayName("Invoice Date")]
        public DateTimeOffset? InvoiceDate { get; set; }

        public string reportType { get; set; }
        public DocumentModel AssignmentDocument { get; set; }

        /// <summary>
        /// Not created by the constructor, so it is null until results are assigned.
        /// </summary>
        public IEnumerable<ClientAgingListModel> ClientAgingList { get; set; }

        [DisplayName("As Of Date")]
        public DateTimeOffset AsOfDate { get; set; }

        public UnappliedCashReportModel UnappliedCashReport { get; set; }
    }
}
