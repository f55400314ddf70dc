/*
 * Holds the inputs of a non-factored invoice report: customer, client, a paid-date range, the
 * report type and a document model.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class NonFactoredInvoiceModel : BaseModel
    {
        public NonFactoredInvoiceModel()
        {
            // Created here so the nested document is never null on a new instance.
            NonFactoredRemittanceDocument = new DocumentModel();
        }

        [DisplayName("Customer Name")]
        public Int32 CustomerId { get; set; }
        public Int32 ClientId { get; set; }

        [DisplayName("Non-Factored From Date")]
        public DateTimeOffset? Paid_FromDate { get; set; }

        [DisplayName("To Date")]
        public DateTimeOffset? Paid_ToDate { get; set; }
        public string reportType { get; set; }

        public DocumentModel NonFactoredRemittanceDocument { get; set; }
    }
}
